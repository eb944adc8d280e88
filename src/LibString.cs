using System;

namespace ELVARIO
{
	/// <summary>
	/// Operaciones con cadenas.
	/// </summary>
	public class LibString
	{
		public LibString()
		{
		}

		// ----------------------- OPERACIONES ---------------
		public static string strHHMM(int minutos)
		{	int		nHoras=minutos/60;
			if(nHoras>99) return("00:00");
			int		nMinutos= minutos%60;
	    string strHHMM= nHoras.ToString("D2") +":" +nMinutos.ToString("D2");
		return(strHHMM);
		}
		//-- Devuelve una cadena del tipo "2h 35m"
		public static string strHhMm(int minutos)
		{	int		nHoras=minutos/60;
			int		nMinutos= minutos%60;
		string	strHMM= nHoras.ToString().Trim()+"h " +nMinutos.ToString().Trim() +"m";
		return(strHMM);
		}

		/// <summary>
		/// Splits minutes into days, hours and minutes, e.g. 1595 gives "1d 2h 35m".
		/// </summary>
		public static string strDdHhMm(int minutos)
		{	int		nHoras		= minutos/(60);
			int		nminutos	= minutos%60;
			int		nDias			= nHoras/24;
			      nHoras		= nHoras%24;
				string text;
				text= nDias.ToString().Trim()+"d " +nHoras.ToString().Trim() +"h " +nminutos.ToString().Trim() +"m";
		return (text);
		}
		

		// Devuelve una cadena entre dobles comillas
		// es decir para utilizar en sql
		public static string sqlString(string texto)
		{	string	sqlstr=	(texto.Trim()!="")?
				"\""+texto.Trim().Replace("\"","\"+chr(34)+\"")+"\""
				:"NULL";
			return (sqlstr);
		}
		// Devuelve el valor de un parámetro sql de texto (NULL si está vacío)
		public static object sqlValor(string texto)
		{	object	valor=	(texto.Trim()!="")?
				(object)texto.Trim()
				:DBNull.Value;
			return (valor);
		}
	public static string sqlNumero(string txtNumero)
		{	string	sqlstr=	(txtNumero.Trim()!="")?
				txtNumero.Trim()
				:"NULL";
			return (sqlstr);
		}
	/// <summary>
	/// Replaces a decimal comma with a point, e.g. "3,5" gives 3.5.
	/// </summary>
	public static string sqlReal(string txtNumero)
		{	string	sqlstr=	(txtNumero.Trim()!="")?
				txtNumero.Trim().Replace(",",".")
				:"NULL";
			return (sqlstr);
		}

	}
}
