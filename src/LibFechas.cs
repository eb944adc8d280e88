/*
 * Formats dates as dd/mm/yyyy text and compares two dates by that text, so only the day counts and
 * the time of day is ignored.
 */
using System;

namespace ELVARIO
{
	/// <summary>
	/// Operaciones con fechas.
	/// </summary>
	public class LibFechas
	{
		public LibFechas()
		{}

		public static string strFechaDDMMAAAA(DateTime dt)
		{	string	texto = null;
			// Returns "" when the default string form of dt is shorter than 10 characters.
			// Otherwise day 5 and month 3 become "05" and "03"; the year is not padded.
			if (dt.ToString().Trim().Length<10)
				return("");

			string d =dt.Day.ToString().Trim();
			string m =dt.Month.ToString().Trim();
			string a = dt.Year.ToString().Trim();
			if(d.Length==1) d="0"+d;
			if(m.Length==1) m="0"+m;
			texto= d + "/" + m + "/" + a;
			return (texto);
		}

		public static string strFechaDDMMAAAA(string strF)
		{	string	texto = null;
			DateTime	dt;
			// A string shorter than 10 characters gives "" without parsing; longer text goes
			// through DateTime.Parse with the current culture.
			if (strF.Length<10)
				return("");

			dt=DateTime.Parse(strF);
			texto= strFechaDDMMAAAA(dt);
			return (texto);
		}

		public static bool fechasIguales(DateTime dt1,DateTime  dt2)
		{
		// Two inputs that both format to "", such as two short strings, compare as equal.
		bool igual=
			(strFechaDDMMAAAA(dt1).Equals( strFechaDDMMAAAA(dt2))	);
			return(igual);
		}

		public static bool fechasIguales(string dt1,DateTime     dt2)
		{
			bool igual=
				(strFechaDDMMAAAA(dt1).Equals( strFechaDDMMAAAA(dt2))	);
			return(igual);
		}

		public static bool fechasIguales(DateTime dt1, string    dt2)
		{
			bool igual=
				(strFechaDDMMAAAA(dt1).Equals( strFechaDDMMAAAA(dt2))	);
			return(igual);
		}

		public static bool fechasIguales(string dt1, string dt2)
		{
			bool igual=
				(strFechaDDMMAAAA(dt1).Equals( strFechaDDMMAAAA(dt2))	);
			return(igual);
		}
	}
}
