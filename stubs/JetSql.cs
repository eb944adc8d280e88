// Part of the stand-in for the Jet 4.0 OLE DB provider: gives the Jet SQL that the program
// writes its Jet meaning before SQLite runs it, and adds Jet's DateValue, CDate and Str.
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal static class JetSql
	{
		private const StringComparison SinMayusculas = StringComparison.OrdinalIgnoreCase;

		// '?' becomes @p0, @p1... in order; '&' joins text, '\' divides integers, mod is the
		// remainder, and text in double quotes is a string.
		public static string Traducir(string sql)
		{
			var t = new List<string>();
			int n = 0;
			for (int i = 0; i < sql.Length; )
			{
				char c = sql[i];
				int j = i + 1;
				if (c == '\'' || c == '"')
				{
					while (j < sql.Length && (sql[j] != c || (j + 1 < sql.Length && sql[j + 1] == c)))
						j += sql[j] == c ? 2 : 1;
					j = Math.Min(j + 1, sql.Length);
				}
				else if (char.IsLetterOrDigit(c) || c == '_')
					while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
				string s = sql.Substring(i, j - i);
				i = j;
				if (s == "?") s = "@p" + n++;
				else if (s == "&") s = "||";
				else if (s == "\\") s = "/";
				else if (s.Equals("mod", SinMayusculas)) s = "%";
				else if (c == '"') s = "'" + s.Substring(1, s.Length - 2).Replace("\"\"", "\"").Replace("'", "''") + "'";
				t.Add(s);
			}
			SustituirAlias(t);
			return string.Concat(t);
		}

		// Jet lets a select-list item use the alias of an earlier item; SQLite gets the
		// aliased expression itself.
		private static void SustituirAlias(List<string> t)
		{
			int inicio = t.FindIndex(s => s.Equals("SELECT", SinMayusculas)) + 1, nivel = 0;
			if (inicio == 0) return;
			var alias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = inicio; i < t.Count; i++)
			{
				string s = t[i];
				if (s == "(") nivel++;
				else if (s == ")") nivel--;
				else if (nivel == 0 && (s == "," || s.Equals("FROM", SinMayusculas)))
				{
					int nombre = Anterior(t, i), como = Anterior(t, nombre);
					if (como > inicio && t[como].Equals("AS", SinMayusculas))
						alias[t[nombre]] = "(" + string.Concat(t.GetRange(inicio, como - inicio)).Trim() + ")";
					if (s != ",") return;
					inicio = i + 1;
				}
				else if (alias.TryGetValue(s, out string expresion) && Anterior(t, i) >= 0
					&& t[Anterior(t, i)] != "." && !t[Anterior(t, i)].Equals("AS", SinMayusculas))
					t[i] = expresion;
			}
		}

		private static int Anterior(List<string> t, int i)
		{
			do i--; while (i >= 0 && string.IsNullOrWhiteSpace(t[i]));
			return i;
		}

		// A date, or a date written as text in the current culture, in the form a date
		// parameter is stored in.
		public static object Fecha(object valor, bool soloDia)
		{
			DateTime fecha;
			if (valor == null || valor is DBNull || !DateTime.TryParse(Convert.ToString(valor, CultureInfo.InvariantCulture), CultureInfo.CurrentCulture, DateTimeStyles.None, out fecha))
				return DBNull.Value;
			return (soloDia ? fecha.Date : fecha).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	[SqliteFunction(Name = "DateValue", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class JetDateValue : SqliteFunction
	{
		public override object Invoke(object[] args) => JetSql.Fecha(args[0], true);
	}

	[SqliteFunction(Name = "CDate", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class JetCDate : SqliteFunction
	{
		public override object Invoke(object[] args) => JetSql.Fecha(args[0], false);
	}

	// Str(n) as in Jet: a number that isn't negative gets a leading space, so 2 gives " 2".
	[SqliteFunction(Name = "Str", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class JetStr : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			object n = args[0];
			if (n == null || n is DBNull) return DBNull.Value;
			return (Convert.ToDouble(n, CultureInfo.InvariantCulture) < 0 ? "" : " ") + Convert.ToString(n, CultureInfo.InvariantCulture);
		}
	}
}
