using System;
using System.IO;
using System.Windows.Forms;

namespace ELVARIO
{
	/// <summary>
	/// Clase encargada de las anotaciones del protocolo de la herramienta
	/// </summary>
	public class LogError
	{
		/// <summary>
		/// This is evaluated when the class is first used. If that happens before
		/// cargarConfiguracion sets PATHLOG, the log lands in the working folder.
		/// </summary>
		public	static string ficheroLog= Global.PATHLOG + "elvario.log";


		public LogError()
		{
		}

		/// <summary>
		/// Logging never throws: every write failure is swallowed. The first write creates the file
		/// with a "Creado" header line.
		/// </summary>
		public static void escribirLinea(string txt)
		{
			if(!File.Exists(ficheroLog))
			{
				try
				{
					// Crear el archivo
					using(StreamWriter stream = File.CreateText(ficheroLog))
					{
						// Añadir una linea
						stream.WriteLine(DateTime.Now.ToString()+";Creado "+ficheroLog);
						stream.WriteLine(DateTime.Now.ToString()+";"+txt);
						stream.Close();
					}

				}
				catch(Exception )
				{
				}
			}
			else
			{
				try
				{
					// Añadir al archivo
					using(StreamWriter stream = File.AppendText(ficheroLog))
					{
						// Añadir una linea
						stream.WriteLine(DateTime.Now.ToString()+";"+txt);
						stream.Close();
					}
				}
				catch(Exception )
				{
				}
			}
		}

	}
}
