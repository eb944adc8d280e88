/*
 * Holds one project's fields, set through the setters, and writes them to the PROYECTO table. It
 * also checks whether a reference is already in use and deletes a project together with its tasks
 * and their time records. Each method opens and closes its own connection built from
 * Global.STRCONEXIONDB.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ELVARIO
{
	/// <summary>
	/// Clase para manipular proyecto
	/// </summary>
	public class Proyecto
	{
		private int			idProyecto		= 0;
		private	string	referencia		= "";
		private string  nombre			= "";
		private string  descripcion		= "";
		private string  observaciones= "";
		/// <summary>
		/// Only the date part is written to the database.
		/// </summary>
		private	DateTime fechaAlta		= DateTime.Today;
		private string  estado			= "";


		public Proyecto()
		{
		}

		public void setIdProyecto(int idProyecto)		=> this.idProyecto=idProyecto;
		public void setReferencia(string referencia)=> this.referencia=referencia;
		public void setNombre(string nombre)			=> this.nombre=nombre;
		public void setDescripcion(string descripcion)=> this.descripcion=descripcion;
		public void setObservaciones(string observaciones)=> this.observaciones=observaciones;
		public void setFechaAlta(DateTime fecha)	=> fechaAlta=fecha;
		public void setEstado(string estado)			=> this.estado=estado;

		public int getIdProyecto()=> idProyecto;

	

		// Comprobar si existe otro proyecto con la misma referencia
		public static bool dbExisteReferenciaDuplicada(int idProyecto, string strReferencia)
		{
		bool	existe	=false;
		int		numero	=0;
			string	sql;
			// The current project's own id is excluded, so saving a project under its own
			// reference is not reported as a duplicate. An empty reference is bound as DBNull, and
			// "referencia = NULL" matches no row in SQL, so the count is 0.
			sql= "SELECT COUNT(idProyecto) FROM PROYECTO " +
				" WHERE referencia=?"
				+"   AND idProyecto<>"+idProyecto.ToString().Trim()
				;

	    OleDbConnection conex = new OleDbConnection(Global.STRCONEXIONDB);
	    try	{
	    			conex.Open();
	    			OleDbCommand    comando = new OleDbCommand(sql, conex);
	    			comando.Parameters.Add("referencia", OleDbType.VarWChar).Value= LibString.sqlValor(strReferencia.Trim());
	    			OleDbDataReader leer    = comando.ExecuteReader();
	    			// COUNT arrives as an object and is converted through its text form; with no
	    			// row read, numero stays 0.
	    			if(leer.Read())	numero= int.Parse(leer.GetValue(0).ToString().Trim());

	    			existe=numero>0;
	    			conex.Close();
	    			}
				catch(Exception)
				{	conex.Close();
					MessageBox.Show("ERROR al obtener número de proyectos con referencia " + strReferencia.Trim());
				// A query error counts as a reference in use, so nothing is saved over it.
				return(true);
				}
			return(existe);
	    }

	// Comprobar si existe proyecto con referencia
	public static bool dbExisteReferenciaProyecto(string strReferencia)
	{
	bool	existe	=false;
	int		numero	=0;
		string	sql;
		sql= "SELECT COUNT(idProyecto) FROM PROYECTO" +
			" WHERE referencia=?";

    OleDbConnection conex = new OleDbConnection(Global.STRCONEXIONDB);
    try	{
    			conex.Open();
    			OleDbCommand    comando = new OleDbCommand(sql, conex);
    			comando.Parameters.Add("referencia", OleDbType.VarWChar).Value= LibString.sqlValor(strReferencia.Trim());
    			OleDbDataReader leer    = comando.ExecuteReader();
    			if(leer.Read())	numero= int.Parse(leer.GetValue(0).ToString().Trim());

    			existe=numero>0;
    			conex.Close();
    			}
			catch(Exception)
			{	conex.Close();
				MessageBox.Show("ERROR al obtener número de proyectos con referencia " + strReferencia.Trim());
			// The caller cannot tell this true apart from a real match.
			return(true);
			}
		return(existe);
    }


	public bool dbActualizarProyecto(int idProyecto)
	{
	bool	errorBD=false;
		
		string	txAux		= LibString.sqlNumero(idProyecto.ToString().Trim());
		object	txReferencia= LibString.sqlValor(referencia);
		object	txNombre			= LibString.sqlValor(nombre);
		object	txDescripcion	= LibString.sqlValor(descripcion);
		object	txObservaciones= LibString.sqlValor(observaciones);
		DateTime	txFechaAlta		= fechaAlta.Date;
		object	txEstado			= LibString.sqlValor(estado);

		// OLE DB binds "?" placeholders by position, not by name, so the Parameters.Add calls must
		// follow the same order as the "?" marks: referencia, nombre, descripcion, observaciones,
		// fechaAlta, estado.
		string sqlInstruccion=
			"UPDATE PROYECTO SET "
			+ "referencia=?"
			+ ", nombre=?"
			+ ", descripcion=?"
			+ ", observaciones=?"
			+ ", fechaAlta=?"
			+ ", estado=?"
			+ " WHERE idProyecto=" + txAux;

			OleDbConnection conex = new OleDbConnection(Global.STRCONEXIONDB);
			OleDbCommand   comando = new OleDbCommand (sqlInstruccion, conex);
			comando.Parameters.Add("referencia", OleDbType.VarWChar).Value= txReferencia;
			comando.Parameters.Add("nombre", OleDbType.VarWChar).Value= txNombre;
			comando.Parameters.Add("descripcion", OleDbType.VarWChar).Value= txDescripcion;
			comando.Parameters.Add("observaciones", OleDbType.VarWChar).Value= txObservaciones;
			comando.Parameters.Add("fechaAlta", OleDbType.Date).Value= txFechaAlta;
			comando.Parameters.Add("estado", OleDbType.VarWChar).Value= txEstado;
			try
			{	conex.Open	();
				comando.ExecuteNonQuery();
				conex.Close	();
			}
			catch(Exception )
			{	errorBD=true;
				conex.Close();
				LogError.escribirLinea("Error ejecutando \"" +comando.CommandText+"\"");
			}
		// True also when no row has that id, since the number of affected rows is not checked; on
		// failure only the SQL text is logged, without the parameter values.
		return(!errorBD);
	}
	public static bool dbEliminarConTareas(int idProyecto)
	{	bool errorBD=false;
		OleDbConnection conex = new OleDbConnection(Global.STRCONEXIONDB);
		// Rows are removed from the children upward: first the time records of every task in the
		// project, then the tasks, then the project itself. Each later step runs only if the
		// previous one succeeded.
		OleDbCommand   comando = new OleDbCommand (
			"DELETE FROM TIEMPO WHERE idTarea IN (SELECT idTarea FROM TAREA WHERE idProyecto="
			+ idProyecto.ToString().Trim() + ")", conex);
		try
		{	conex.Open	();
			int resul=comando.ExecuteNonQuery();
			conex.Close	();
			LogError.escribirLinea("Eliminados "+resul.ToString().Trim()+" tiempos registrados para tareas de proyecto "+ idProyecto.ToString().Trim());
		}
		catch(Exception )
		{	errorBD=true;
			conex.Close();
			LogError.escribirLinea("Error ejecutando \"" +comando.CommandText+"\"");
			MessageBox.Show("Error eliminando tiempos registrados para tarea de proyecto "
				+ idProyecto.ToString().Trim());
		}
		// The same command and connection are reused, with only the SQL text changed; each step
		// commits on its own, so deletions already done stay in place when a later step fails.
		if(!errorBD)
		{	comando.CommandText= "DELETE FROM TAREA WHERE idProyecto=" + idProyecto.ToString().Trim();
			try
			{	conex.Open	();
				comando.ExecuteNonQuery();
				conex.Close	();
				LogError.escribirLinea("Eliminadas tareas del proyecto "+ idProyecto.ToString().Trim());
			}
			catch(Exception )
			{	errorBD=true;
				conex.Close();
				LogError.escribirLinea("Error ejecutando \"" +comando.CommandText+"\"");
				MessageBox.Show("Error eliminando tareas del proyecto "+ idProyecto.ToString().Trim());
			}
		}
		if(!errorBD)
		{	comando.CommandText="DELETE FROM PROYECTO WHERE idProyecto=" + idProyecto.ToString().Trim();
			try
			{	conex.Open	();
				comando.ExecuteNonQuery();
				conex.Close	();
				LogError.escribirLinea("Eliminado proyecto " + idProyecto.ToString().Trim());
			}
			catch(Exception )
			{	errorBD=true;
				conex.Close();
				LogError.escribirLinea("Error ejecutando \"" +comando.CommandText+"\"");
				MessageBox.Show("Error eliminando proyecto "+ idProyecto.ToString().Trim());
			}
		}


		// True only when all three deletions ran without an exception.
		return(!errorBD);
	}

	}
}
