// Stand-in for the Jet 4.0 OLE DB provider (System.Data.OleDb), which can't be had off Windows.
// It is compiled into the program in place of System.Data's OleDb types and hands the work to
// SQLite through Mono.Data.Sqlite: the file named by the connection string's Data Source is an
// SQLite database, and the Jet SQL that the program writes is given its Jet meaning on the way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { Integer = 3, Date = 7, DBDate = 133, VarWChar = 202 }

	public class OleDbConnection : DbConnection
	{
		internal SqliteConnection sqlite;
		// Date columns of the database, kept as dates whatever text a write gives them, as Jet does.
		internal List<string[]> columnasFecha = new List<string[]>();

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(JetDateValue));
			SqliteFunction.RegisterFunction(typeof(JetCDate));
			SqliteFunction.RegisterFunction(typeof(JetStr));
		}

		public OleDbConnection() {}
		public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

		public override string ConnectionString { get; set; }
		public override string Database => "";
		public override string DataSource => Regex.Match(ConnectionString ?? "", "Data Source=\"?([^\";]*)").Groups[1].Value;
		public override string ServerVersion => "";
		public override ConnectionState State => sqlite == null ? ConnectionState.Closed : ConnectionState.Open;

		// As with Jet, a missing file fails here and never becomes a new empty database.
		public override void Open()
		{
			var con = new SqliteConnection("Data Source=" + DataSource + ";FailIfMissing=True");
			con.Open();
			sqlite = con;
			columnasFecha.Clear();
			using (var cmd = new SqliteCommand("SELECT m.name, p.name FROM sqlite_master m, pragma_table_info(m.name) p" +
				" WHERE m.type='table' AND p.type IN ('DATETIME','DATE')", con))
			using (var r = cmd.ExecuteReader())
				while (r.Read()) columnasFecha.Add(new[] { r.GetString(0), r.GetString(1) });
		}

		public override void Close()
		{
			if (sqlite != null) sqlite.Close();
			sqlite = null;
		}

		public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();
		/// <summary>
		/// Transactions throw NotSupportedException in this stub, whereas the real
		/// OleDbConnection.BeginTransaction starts a Jet transaction.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
		protected override DbCommand CreateDbCommand() => new OleDbCommand("", this);
	}

	public class OleDbCommand : DbCommand
	{
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand() {}
		public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; Connection = connection; }

		public override string CommandText { get; set; }
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbConnection DbConnection { get; set; }
		protected override DbTransaction DbTransaction { get; set; }
		protected override DbParameterCollection DbParameterCollection => parameters;
		public new OleDbParameterCollection Parameters => parameters;

		public new OleDbDataReader ExecuteReader() => (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);

		// The rows are read at once, so the reader outlives a connection closed before it.
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			using (SqliteCommand cmd = ComandoSqlite())
			using (SqliteDataReader r = cmd.ExecuteReader())
			{
				var lector = new OleDbDataReader(r.FieldCount);
				for (int i = 0; i < r.FieldCount; i++)
				{
					lector.nombres[i] = r.GetName(i);
					lector.tipos[i] = r.GetFieldType(i);
				}
				while (r.Read())
				{
					object[] fila = new object[r.FieldCount];
					r.GetValues(fila);
					lector.filas.Add(fila);
				}
				return lector;
			}
		}

		public override int ExecuteNonQuery()
		{
			int n;
			using (SqliteCommand cmd = ComandoSqlite())
				n = cmd.ExecuteNonQuery();
			var con = (OleDbConnection)Connection;
			foreach (string[] c in con.columnasFecha)
				using (var cmd = new SqliteCommand("UPDATE " + c[0] + " SET " + c[1] + "=CDate(" + c[1] + ") WHERE " + c[1] + " NOT GLOB '[0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9] *'", con.sqlite))
					cmd.ExecuteNonQuery();
			return n;
		}

		/// <summary>
		/// This stub throws NotSupportedException, while the real OleDbCommand.ExecuteScalar
		/// returns the first column of the first row.
		/// </summary>
		public override object ExecuteScalar() => throw new NotSupportedException();
		public override void Cancel() {}
		public override void Prepare() {}
		protected override DbParameter CreateDbParameter() => new OleDbParameter();

		private SqliteCommand ComandoSqlite()
		{
			var con = (OleDbConnection)Connection;
			if (con == null || con.sqlite == null) throw new InvalidOperationException("La conexión no está abierta");
			var cmd = new SqliteCommand(JetSql.Traducir(CommandText), con.sqlite);
			for (int i = 0; i < parameters.Count; i++)
				cmd.Parameters.Add(new SqliteParameter("@p" + i, parameters[i].Value ?? DBNull.Value));
			return cmd;
		}
	}

	/// <summary>
	/// Only SelectCommand is retyped here; the real OleDbDataAdapter also has constructors taking a
	/// command and typed Insert, Update and Delete commands.
	/// </summary>
	public class OleDbDataAdapter : DbDataAdapter
	{
		public new OleDbCommand SelectCommand
		{
			get => (OleDbCommand)base.SelectCommand;
			set => base.SelectCommand = value;
		}
	}

	public class OleDbDataReader : DbDataReader
	{
		internal readonly string[] nombres;
		internal readonly Type[] tipos;
		internal readonly List<object[]> filas = new List<object[]>();
		private int actual = -1;
		private bool cerrado;

		internal OleDbDataReader(int columnas) { nombres = new string[columnas]; tipos = new Type[columnas]; }

		public override bool Read() => ++actual < filas.Count;
		public override bool NextResult() => false;
		public override void Close() => cerrado = true;
		public override bool IsClosed => cerrado;
		public override bool HasRows => filas.Count > 0;
		public override int FieldCount => nombres.Length;
		public override int Depth => 0;
		public override int RecordsAffected => -1;
		public override string GetName(int ordinal) => nombres[ordinal];
		/// <summary>
		/// A name not found gives -1 here, while the real OleDbDataReader.GetOrdinal throws
		/// IndexOutOfRangeException.
		/// </summary>
		public override int GetOrdinal(string name) => Array.FindIndex(nombres, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
		public override Type GetFieldType(int ordinal) => tipos[ordinal];
		public override string GetDataTypeName(int ordinal) => tipos[ordinal].Name;
		public override object GetValue(int ordinal) => filas[actual][ordinal];
		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			Array.Copy(filas[actual], values, n);
			return n;
		}
		public override object this[int ordinal] => GetValue(ordinal);
		public override object this[string name] => GetValue(GetOrdinal(name));
		public override bool IsDBNull(int ordinal) => GetValue(ordinal) is DBNull;
		/// <summary>
		/// Convert makes this stub accept any convertible value, such as a long or a numeric
		/// string, where the real reader throws InvalidCastException unless the column is already
		/// Int32.
		/// </summary>
		public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal));
		public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(GetValue(ordinal));
		public override string GetString(int ordinal) => Convert.ToString(GetValue(ordinal));
		public override IEnumerator GetEnumerator() => new DbEnumerator(this);

		/// <summary>
		/// These typed getters throw in this stub, while the real reader returns the column's value
		/// as that type.
		/// </summary>
		public override bool GetBoolean(int ordinal) => throw new NotSupportedException();
		public override byte GetByte(int ordinal) => throw new NotSupportedException();
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => throw new NotSupportedException();
		public override char GetChar(int ordinal) => throw new NotSupportedException();
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => throw new NotSupportedException();
		public override decimal GetDecimal(int ordinal) => throw new NotSupportedException();
		public override double GetDouble(int ordinal) => throw new NotSupportedException();
		public override float GetFloat(int ordinal) => throw new NotSupportedException();
		public override Guid GetGuid(int ordinal) => throw new NotSupportedException();
		public override short GetInt16(int ordinal) => throw new NotSupportedException();
		public override long GetInt64(int ordinal) => throw new NotSupportedException();
	}

	public class OleDbParameter : DbParameter
	{
		public OleDbParameter() {}
		public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
		public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }
		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
			: this(name, dataType) { Size = size; SourceColumn = srcColumn; }
		public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
			: this(parameterName, dbType, size, srcColumn)
		{
			Direction = direction; IsNullable = isNullable; SourceVersion = srcVersion; Value = value;
		}

		/// <summary>
		/// OleDbType and DbType are separate here, whereas setting either on the real
		/// OleDbParameter also changes the other.
		/// </summary>
		public OleDbType OleDbType { get; set; }
		public override DbType DbType { get; set; }
		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }
		public override object Value { get; set; }
		public override void ResetDbType() {}
	}

	// Parameters are positional, like Jet's: the n-th one added fills the n-th '?'.
	public class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> lista = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter value) { lista.Add(value); return value; }
		public OleDbParameter Add(string name, OleDbType dataType) => Add(new OleDbParameter(name, dataType));
		public OleDbParameter AddWithValue(string name, object value) => Add(new OleDbParameter(name, value));
		public new OleDbParameter this[int index] => lista[index];

		public override int Count => lista.Count;
		public override object SyncRoot => lista;
		public override int Add(object value) { lista.Add((OleDbParameter)value); return lista.Count - 1; }
		public override void AddRange(Array values) { foreach (object v in values) Add(v); }
		public override void Clear() => lista.Clear();
		public override bool Contains(object value) => lista.Contains((OleDbParameter)value);
		public override bool Contains(string value) => IndexOf(value) >= 0;
		public override void CopyTo(Array array, int index) => ((ICollection)lista).CopyTo(array, index);
		public override IEnumerator GetEnumerator() => lista.GetEnumerator();
		public override int IndexOf(object value) => lista.IndexOf((OleDbParameter)value);
		public override int IndexOf(string parameterName) => lista.FindIndex(p => p.ParameterName == parameterName);
		public override void Insert(int index, object value) => lista.Insert(index, (OleDbParameter)value);
		public override void Remove(object value) => lista.Remove((OleDbParameter)value);
		public override void RemoveAt(int index) => lista.RemoveAt(index);
		public override void RemoveAt(string parameterName) => lista.RemoveAt(IndexOf(parameterName));
		protected override DbParameter GetParameter(int index) => lista[index];
		protected override DbParameter GetParameter(string parameterName) => lista[IndexOf(parameterName)];
		protected override void SetParameter(int index, DbParameter value) => lista[index] = (OleDbParameter)value;
		protected override void SetParameter(string parameterName, DbParameter value) => lista[IndexOf(parameterName)] = (OleDbParameter)value;
	}
}
