/*
 * Holds one task's fields, including its hour estimate and owning project id. It loads a task by
 * id and writes it back to the TAREA table. It also checks whether a reference is already in use,
 * and deletes a task after its time records. Each method opens and closes its own connection from
 * Global.STRCONEXIONDB.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ELVARIO
{
	/// <summary>
	/// Clase para manipular tarea
	/// </summary>
	public class Tarea
	{
		private int			idTarea=0;
		private	string	referencia=	"";
		private string	nombre		=	"";
		private string	descripcion=	"";
		private string	observaciones="";
		private int			estimacionHoras=	0;
		private DateTime fechaAlta=DateTime.Today;
		private string	estado="";
		private int			idProyecto=0;


		public Tarea()
		{
		}


		public void setIdTarea(int idTarea)						=> this.idTarea=idTarea;
		public void setReferencia(string referencia)	=> this.referencia=referencia;
		public void setNombre(string nombre)					=> this.nombre=nombre;
		public void setDescripcion(string descripcion)=> this.descripcion=descripcion;
		public void setObservaciones(string observaciones)=> this.observaciones=observaciones;
		public void setEstimacionHoras(int horas)			=> estimacionHoras=horas;
		public void setFechaAlta(DateTime fecha)			=>	fechaAlta=fecha;
		public void setEstado(string estado)					=>	this.estado=estado;
		public void setIdProyecto(int idProyecto)			=>	this.idProyecto=idProyecto;
		//--Get
		public int getIdTarea()			=> idTarea;
		public int getIdProyecto()	=> idProyecto;

		// Recuperar tareas de BD
		public bool dbObtenerTarea(int idTarea)
		{	string		strsql;
			// The column order here fixes the reader indexes 0 to 8 used below.
			strsql= "SELECT idTarea, idProyecto, referencia, nombre, " +
				"descripcion, observaciones, estimacionHoras, fechaAlta, estado"+
				"   FROM TAREA" +
				" WHERE idTarea=" + idTarea.ToString().Trim();

	    OleDbConnection conex = new OleDbConnection(Global.STRCONEXIONDB);
	    try	{
	    			conex.Open();

	    			OleDbCommand    comando = new OleDbCommand(strsql, conex);
	    			OleDbDataReader leer    = comando.ExecuteReader();
	    			// When no row has that id, the fields keep their previous values and the
	    			// method still returns true.
	    			if(leer.Read())
					{	this.idTarea		= leer.GetInt32(0);
						idProyecto= leer.GetInt32(1);
						referencia= leer.GetValue(2).ToString();
						nombre= leer.GetValue(3).ToString();
						descripcion= leer.GetValue(4).ToString();
						observaciones= leer.GetValue(5).ToString();
						// A null estimate becomes 0, and a null fechaAlta keeps the current value,
						// which defaults to today. Null text columns become "" through DBNull's
						// string form.
						estimacionHoras= leer.IsDBNull(6) ? 0 : leer.GetInt32(6);
						if(!leer.IsDBNull(7)) fechaAlta= leer.GetDateTime(7);
						estado= leer.GetValue(8).ToString();
					}
	    			conex.Close();


					}
				catch(Exception)
				{	conex.Close();
					MessageBox.Show("ERROR al obtener la tarea " + idTarea.ToString().Trim() + ".");
				return(false);
				}
		// False only when opening or reading throws, after the error box is shown.
		return(true);
	}


	// Comprobar si existe otra tarea con la misma referencia
	public static bool dbExisteReferenciaDuplicada(int idTarea, string strReferencia)
	{
	bool	existe	=false;
	int		numero	=0;
		string	sql;
		// Excluding the task's own id lets it be saved again under its own reference; an empty
		// reference binds DBNull and so matches nothing, giving false.
		sql= "SELECT COUNT(idTarea) FROM TAREA " +
			" WHERE referencia=?"
			+"   AND idTarea<>"+idTarea.ToString().Trim()
			;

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
				MessageBox.Show("ERROR al obtener número de tareas con referencia " + strReferencia.Trim());
			// A failed lookup counts as a reference in use, so nothing is saved over it.
			return(true);
			}
		return(existe);
    }

	// Comprobar si existe tarea con referencia
	public static bool dbExisteReferenciaTarea(string strReferencia)
	{
	bool	existe	=false;
	int		numero	=0;
		string	sql;
		sql= "SELECT COUNT(idTarea) FROM TAREA" +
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
				MessageBox.Show("ERROR al obtener número de tareas con referencia " + strReferencia.Trim());
			// As in dbExisteReferenciaDuplicada, a failed query reports the reference as taken.
			return(true);
			}
		return(existe);
    }


		public bool dbActualizarTarea(int idTarea)
		{
			bool	errorBD=false;
			
			string	txAux					= LibString.sqlNumero(idTarea.ToString().Trim());
			object	txReferencia	= LibString.sqlValor(referencia);
			object	txNombre			= LibString.sqlValor(nombre);
			object	txDescripcion	= LibString.sqlValor(descripcion);
			object	txObservaciones= LibString.sqlValor(observaciones);
			// The estimate and project id are written into the SQL text rather than bound, so the
			// "?" list stays at six. An int's text is never empty, so these are never NULL: an
			// estimate of 12 and project 3 give "estimacionHoras=12" and "idProyecto=3".
			string	txEstimacionHoras= LibString.sqlNumero(estimacionHoras.ToString().Trim());
			DateTime	txFechaAlta		= fechaAlta.Date;
			object	txEstado			= LibString.sqlValor(estado);
			string	txIdProyecto	= LibString.sqlNumero(idProyecto.ToString().Trim());

			string sqlInstruccion=
				"UPDATE TAREA SET "
				+ "referencia=?"
				+ ", nombre=?"
				+ ", descripcion=?"
				+ ", observaciones=?"
				+ ", estimacionHoras=" + txEstimacionHoras
				+ ", fechaAlta=?"
				+ ", estado=?"
				+ ", idProyecto=" + txIdProyecto
				+ " WHERE idTarea=" + txAux;


			OleDbConnection conex = new OleDbConnection(Global.STRCONEXIONDB);
			OleDbCommand   comando = new OleDbCommand (sqlInstruccion, conex);
			// The binding order must match the "?" marks by position: referencia, nombre,
			// descripcion, observaciones, fechaAlta, estado; the two numeric columns between them
			// take no parameter.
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
			// Affected rows are not counted, so updating an id that does not exist still returns
			// true.
			return(!errorBD);
	}

		public static bool dbEliminarConTiempos(int idTarea)
	{	bool errorBD=false;
		OleDbConnection conex = new OleDbConnection(Global.STRCONEXIONDB);
		// The task's time records are deleted before the task itself, and the row count is logged.
		OleDbCommand   comando = new OleDbCommand ("DELETE FROM TIEMPO WHERE idTarea="
			+ idTarea.ToString().Trim(), conex);
		try
		{	conex.Open	();
			int resul=comando.ExecuteNonQuery();
			conex.Close	();
			LogError.escribirLinea("Eliminados "+resul.ToString().Trim()+" tiempos registrados para tarea "+ idTarea.ToString().Trim());
		}
		catch(Exception )
		{	errorBD=true;
			conex.Close();
			LogError.escribirLinea("Error ejecutando \"" +comando.CommandText+"\"");
			MessageBox.Show("Error eliminando tiempos registrados para tarea "+ idTarea.ToString().Trim());
		}
		// The task is deleted only if removing its time records succeeded; on failure here, the
		// time records are already gone.
		if(!errorBD)
		{
		comando.CommandText= "DELETE FROM TAREA WHERE idTarea=" + idTarea.ToString().Trim();
			
			try
			{	conex.Open	();
				comando.ExecuteNonQuery();
				conex.Close	();
				LogError.escribirLinea("Eliminada tarea "+ idTarea.ToString().Trim());
			}
			catch(Exception )
			{	errorBD=true;
				conex.Close();
				LogError.escribirLinea("Error ejecutando \"" +comando.CommandText+"\"");
				MessageBox.Show("Error eliminando tarea "+ idTarea.ToString().Trim());
			}
		}
		return(!errorBD);
	}

	}
}
