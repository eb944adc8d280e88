/*
 * Reads startup settings from a text file of KEY="value"; entries into static fields, and falls
 * back to fixed default paths with a warning box when the file is absent or a path key is missing.
 * It then builds the Jet OLE DB connection string from PATHDATABASE and FBASE. The paths, images,
 * header text and connection string are shared by the whole program, so cargarConfiguracion must
 * run before any database or file access. erroresConfiguracion then reports the active paths and
 * checks that the database file exists.
 */
using System;

using System.IO;

using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace ELVARIO
{
	/// <summary>
	/// Descripción breve de Global.
	/// </summary>
	public class Global
	{
		// The database account is read from the configuration file (DBUSUARIO, DBCLAVE).
		public  static string dbUsuario= null;
		public  static string dbClave  = null;

		/// <summary>
		/// File names are appended directly to the path fields, so every path value must end with a
		/// separator; PATHCONFIG makes the config file relative to the working directory.
		/// </summary>
		public  static string FCONFIG="elvario.cfg";
		public  static string FBASE	 ="elvario.mdb";
		public	static string PATHCONFIG=".\\";
		/// <summary>
		/// These paths stay null until cargarConfiguracion runs.
		/// </summary>
		public	static string PATHHOME	=null;
		public	static string PATHLOG	=null;
		public	static string PATHDATABASE =null;
		public	static string PATHBACKUPS=null;



		public static int INTERVALOTIMERTAREA=60000;
		public static int MINUTOSACTUALIZARTIEMPO=5;

		public static string STRAPLICACION = "Dalvaria Project Time Recording and Evaluation System";
		public	static bool		VERSIONBETA= false;
		public	static string	VERSION="0.1";
		public static string STRREVISION="615f0a580528c0d21cbc822e92a000d2";
		public static	string	strCabecera="";

		public static Image		logotipo=null;
		public static Image		cabecera=null;

		/// <summary>
		/// Set at the end of cargarConfiguracion; each database method in Proyecto and Tarea opens
		/// its own connection with it.
		/// </summary>
		public static string	STRCONEXIONDB=null;

		// Variables de auxilio empleadas durante la ejecución de la aplicación
		public  static  FormMain	 FORMULARIOMDI;
		public  static  int					nInstanciasFormProyectos=0;
		public  static  int					nInstanciasFormTareas		=0;
		public  static  int					idProyectoActual				=0;
		public  static  int					idTareaActual						= 0;


		//-- Constructor
		public Global()
		{
		}


		/// <summary>
		/// Returns false and leaves an empty string when the file does not exist; otherwise every
		/// line is appended with "\n", so CRLF endings become LF and an empty file yields "" with
		/// true.
		/// </summary>
		public static bool leerFichero(ref string txtContenido, string nombreFichero)
		{
			txtContenido="";
			if( File.Exists(nombreFichero))
			{
				string linea=null;
				StreamReader fichero=File.OpenText(nombreFichero);
				while((linea=fichero.ReadLine())!=null)
					txtContenido= txtContenido+linea+"\n";
				fichero.Close();
				return(true);
			}
			else
				return(false);
		}
		// Leer fichero configuración
		public  static int cargarConfiguracion()
		{
			bool		errorConfig=false;
			string	contConfig="";
			string	contRevision="";

			// Cargar fichero configuración
			if( leerFichero(ref contConfig, PATHCONFIG+FCONFIG))
			{
				// The value is everything between the first quote after the key and the last quote
				// followed by optional spaces and ";" on the same line, since "." does not cross
				// line breaks; for PATHHOME = "C:\app\" ; the result is C:\app\.
				if(Regex.IsMatch(contConfig, @"PATHHOME *= *"".*"" *;"))
				{
					Match m=Regex.Match(contConfig, @"PATHHOME *= *""(.*)"" *;");
					PATHHOME=m.Result("$1");

					//--Cargar logotipos
					string RESOURCE=PATHHOME + @"img/elvario_logotipo.jpg";
					// The images are loaded from the PATHHOME read from the file, before any
					// fallback; a missing image leaves its field null.
					if( File.Exists(RESOURCE))	
						logotipo= Image.FromFile(RESOURCE);

					RESOURCE=PATHHOME + @"img/elvario_cabecera.jpg";
					if( File.Exists(RESOURCE))	
						cabecera= Image.FromFile(RESOURCE);

					// A missing LOGS, DATABASE or BACKUPS key sets errorConfig, and the fallback
					// below then replaces all four paths, including any that were read.
					if(Regex.IsMatch(contConfig, @"PATHLOG *= *"".*"" *;"))
					{
						m=Regex.Match(contConfig, @"PATHLOG *= *""(.*)"" *;");
						PATHLOG=m.Result("$1");
					}
					else
						errorConfig=true;

					if(Regex.IsMatch(contConfig, @"PATHDATABASE *= *"".*"" *;"))
					{
						m=Regex.Match(contConfig, @"PATHDATABASE *= *""(.*)"" *;");
						PATHDATABASE=m.Result("$1");
					}
					else
						errorConfig=true;

					if(Regex.IsMatch(contConfig, @"PATHBACKUPS *= *"".*"" *;"))
					{
						m=Regex.Match(contConfig, @"PATHBACKUPS *= *""(.*)"" *;");
						PATHBACKUPS=m.Result("$1");
					}
					else
						errorConfig=true;
				}
				else
					errorConfig=true;

				// The account keys are optional: their absence leaves the fields null and does not
				// trigger the fallback.
				if(Regex.IsMatch(contConfig, @"DBUSUARIO *= *"".*"" *;"))
					dbUsuario=Regex.Match(contConfig, @"DBUSUARIO *= *""(.*)"" *;").Result("$1");
				if(Regex.IsMatch(contConfig, @"DBCLAVE *= *"".*"" *;"))
					dbClave=Regex.Match(contConfig, @"DBCLAVE *= *""(.*)"" *;").Result("$1");
			}
			else 
				errorConfig=true;// no existe fichero


			// Rellenar/0 rellenar por defecto
			if(errorConfig)
			{
				PATHHOME		="C:\\usr\\bin\\elvario\\";
				PATHLOG			="C:\\usr\\bin\\elvario\\log\\";
				PATHDATABASE="C:\\usr\\bin\\elvario\\data\\";
				PATHBACKUPS ="C:\\usr\\bin\\elvario\\backup\\";
				MessageBox.Show(
					"Fichero de configuración \""+PATHCONFIG + FCONFIG+"\" no se encuentra o está dañado." 
					+"\n\nCargando configuración por defecto:\n\n" 
					+ " + HOME: "     +PATHHOME
					+ "\n + LOGS: "     +PATHLOG
					+ "\n + DATABASE: " +PATHDATABASE
					+ "\n + BACKUPS: "  +PATHBACKUPS
					+ "\n\n"
					, "Error en carga de configuración");
			}



			// Cargar fichero revisión
			if( leerFichero(ref contRevision, PATHHOME+"elvario.txt"))
				strCabecera=contRevision;
			else
				strCabecera=	"Dalvaria Project Time Recording and Evaluation System\n" 
					+"DalvaRia (http://www.dalvaria.com))\n\n";

					
			// preparar conexion a la base de datos 
			
			STRCONEXIONDB="Provider=Microsoft.Jet.OLEDB.4.0;" 
			+"User ID=Admin;" 
			+"Data Source="+PATHDATABASE+FBASE	+";"
			+"Mode=Share Deny None;"
			+"Extended Properties=\"\";Jet OLEDB:System database=\"\";Jet OLEDB:Registry Path=\"\";"
			+"Jet OLEDB:Engine Type=5;"
			+"Jet OLEDB:Database Locking Mode=1;"
			+"Jet OLEDB:Global Partial Bulk Ops=2;"
			+"Jet OLEDB:Global Bulk Transactions=1;"
			+"Jet OLEDB:Create System Database=False;"
			+"Jet OLEDB:Encrypt Database=False;"
			+"Jet OLEDB:Don't Copy Locale on Compact=False;"
			+"Jet OLEDB:Compact Without Replica Repair=False;"
			+"Jet OLEDB:SFP=False";	
			// Always returns 1; a bad configuration shows up only as the default values and the
			// message box.
			return(1);

		}

		// Configuración errónea
		public static bool erroresConfiguracion(ref string strMensaje)
		{
			// The message is always filled with the version and paths; the result is true only
			// when the database file is missing at PATHDATABASE+FBASE.
			bool errorConfig = false;

			//--Recoger informacion de configuracion
			strMensaje = "Versión de la aplicación: "	+	VERSION 
				+ "\n"
				+ "\nConfiguración actual:"
				+ "\n + HOME: "				+ PATHHOME
				+ "\n + LOGS: "				+ PATHLOG
				+ "\n + DATABASE: " +	PATHDATABASE
				+ "\n + BACKUPS: "	+	PATHBACKUPS
				+ "\n\n";
			// Comprobar si existe fichero de DB
			if(!File.Exists(PATHDATABASE+FBASE))
			{

				strMensaje= strMensaje
					+ "ERROR: No se encuentra fichero de base de datos:\n       " 
					+ PATHDATABASE
					+ FBASE
					+"\n\n";
				errorConfig=true;
			}
			
			return (errorConfig);
		}


	}
}
