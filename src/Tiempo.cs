/*
 * Stores and reads per-day minute records of tasks in the TIEMPO table of an OLE DB database, plus
 * one helper that formats minutes as hours and minutes. Every database method opens its own
 * connection from Global.STRCONEXIONDB and runs one command. It closes the connection on both the
 * success and the error path, and on an error it shows a message box and returns false. Results
 * come back through ref parameters, so the bool only says whether the query ran. Rows are matched
 * by task id and calendar day through DateValue, so the time part of a stored or passed date does
 * not affect which row is hit.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ELVARIO
{
    /// <summary>
    /// Clase Tiempo que contiene métodos estáticos relacionados con el acceso calendario
    /// </summary>
    public class Tiempo
    {
        #region constructor
        public Tiempo()
        {                  
        }
        #endregion constructor
        #region métodos estáticos para registro de tiempo
        /// <summary>
        /// Splits minutes with integer division and remainder: 135 gives "2h 15m" and 59 gives "0h
        /// 59m". Negative input yields two negative parts, so -75 gives "-1h -15m".
        /// </summary>
        public static string strTiempoHorasMinutos(int minutos)
        {
            int h = minutos/60;
            int m = minutos%60;
            string strRes = h.ToString().Trim()+"h "+m.ToString().Trim()+"m";
            return strRes;
        }
        public static bool dbInsertarTiempoTarea(string strIdTarea, DateTime fechaTarea, int minutos)
        {
            // The day goes in as text in the current culture's short date pattern for DateValue to
            // parse; only the task id is a positional parameter.
            string strInsertar = "INSERT INTO TIEMPO (fecha, minutos, idTarea) VALUES (DateValue('"+fechaTarea.ToShortDateString().Trim()+"'), "+minutos.ToString().Trim()+ ", ?)";
            OleDbConnection con = new OleDbConnection(Global.STRCONEXIONDB);
            OleDbCommand cmd = new OleDbCommand(strInsertar,con);
            try
            {
                // OLE DB binds ? placeholders by position, not by the name given here. A
                // non-numeric id makes int.Parse throw, which lands in the catch below and returns
                // false.
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                con.Open();
                // Success is logged only when a row was written, while the failure path logs the
                // full SQL text.
                if (cmd.ExecuteNonQuery()>0)
                    LogError.escribirLinea("Inserción de tiempo para tarea \""+strIdTarea.Trim()+"\" OK");
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al insertar tiempo para la tarea "+strIdTarea.Trim()+".");
                LogError.escribirLinea("ERROR: " + strInsertar);
                return false;
            }
            return true;
        }

        public static bool dbActualizarTiempoTarea(string strIdTarea, DateTime fechaTarea, int minutos)
        {
            // Replaces the stored minutes of every row of this task on that day; when no row
            // matches, nothing changes and the method still returns true.
            string strUpdate = "UPDATE TIEMPO SET minutos="+minutos.ToString().Trim()+" WHERE idTarea=? AND DateValue(fecha)=DateValue('"+fechaTarea.ToShortDateString().Trim()+"')";
            OleDbConnection con = new OleDbConnection(Global.STRCONEXIONDB);
            OleDbCommand cmd = new OleDbCommand(strUpdate,con);
            try
            {
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al actualizar tiempo para la tarea "+strIdTarea.Trim()+".");
                return false;
            }
            return true;
        }
        public static bool dbSumarTiempoTarea(string strIdTarea, DateTime fechaTarea, int minutos)
        {
            // Adds to the stored value instead of replacing it, so 30 stored plus 15 gives 45.
            // With no matching row nothing is inserted and true is still returned, so time for a
            // day without a row has to go through dbInsertarTiempoTarea; dbExisteTiempoTarea with
            // a date tells which case applies.
            string strUpdate = "UPDATE TIEMPO SET minutos=minutos+"+minutos.ToString().Trim()+" WHERE idTarea=? AND DateValue(fecha)=DateValue('"+fechaTarea.ToShortDateString().Trim()+"')";
            OleDbConnection con = new OleDbConnection(Global.STRCONEXIONDB);
            OleDbCommand cmd = new OleDbCommand(strUpdate,con);
            try
            {
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                con.Open();
                if (cmd.ExecuteNonQuery()>0)                    
                    LogError.escribirLinea("Actualización de tiempo para tarea \""+strIdTarea.Trim()+"\" OK");
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al actualizar tiempo para la tarea "+strIdTarea.Trim()+".");
                return false;
            }
            return true;
        }

        public static bool dbObtenerTiempoFecha(DateTime fecha, ref int minutos)
        {
            // Sums the minutes of all tasks for one day.
            string strSQL = "SELECT SUM(minutos) AS minutos FROM TIEMPO "+
                            " WHERE DateValue(fecha)=DateValue('"+fecha.ToShortDateString().Trim()+"')";
            OleDbConnection  con = new OleDbConnection(Global.STRCONEXIONDB);
            try
            {
                con.Open();
                OleDbCommand cmd = new OleDbCommand(strSQL, con);
                OleDbDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // SUM over no rows gives NULL, which is reported as 0; the value goes through
                    // its text form so that whatever numeric type the engine returns for the sum
                    // can be parsed.
                    if (!reader.IsDBNull(0))
                        minutos = int.Parse(reader.GetValue(0).ToString().Trim());
                    else minutos = 0;
                }
                 else minutos = 0;
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                // On failure minutos is reset to 0, and both the log and the user see the date in
                // day-month-year form.
                minutos = 0;
                LogError.escribirLinea("ERROR al calcular el tiempo consumido en la fecha " + LibFechas.strFechaDDMMAAAA(fecha) + "; SQL: " + strSQL);
                MessageBox.Show("ERROR al calcular el tiempo consumido en la fecha "+LibFechas.strFechaDDMMAAAA(fecha));
                return false;
            }
            return true;
        }

        public static bool dbObtenerTiempoTarea(string strIdTarea, ref int minutos)
        {
            string strSQL = "SELECT SUM(minutos) AS minutos FROM TIEMPO WHERE idTarea=?";
            // Reset first so that a task without rows, whose SUM is NULL, leaves 0; the aggregate
            // returns a single row, so the loop below reads at most one value.
            minutos = 0;
            OleDbConnection  con = new OleDbConnection(Global.STRCONEXIONDB);
            try
            {
                con.Open();
                OleDbCommand cmd = new OleDbCommand(strSQL, con);
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                    if (!reader.IsDBNull(0))
                        minutos = reader.GetInt32(0);
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al calcular el tiempo total consumido por la tarea "+strIdTarea+".");
                return false;
            }
            return true;
        }

        
        public static bool dbObtenerTiempoTarea(string strIdTarea, DateTime fechaTarea, ref int minutos)
        {
            minutos = 0;
            // Reads the raw column rather than a sum, so if several rows exist for this task on
            // the same day, only the first row read is returned; no row leaves 0.
            string strSQL = "SELECT minutos FROM TIEMPO WHERE idTarea=? AND DateValue(fecha)=DateValue('"+fechaTarea.ToShortDateString().Trim()+"')";
            OleDbConnection  con = new OleDbConnection(Global.STRCONEXIONDB);
            try
            {
                con.Open();
                OleDbCommand cmd = new OleDbCommand(strSQL, con);
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                OleDbDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    minutos = reader.GetInt32(0);
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al calcular el tiempo consumido por la tarea "+strIdTarea+" en la fecha "+LibFechas.strFechaDDMMAAAA(fechaTarea));
                return false;
            }
            return true;
        }

        public static bool dbObtenerTiempoTarea(string strIdTarea, DateTime fechaTareaDesde, DateTime fechaTareaHasta, ref int minutos)
        {
            // DateValue on both sides compares whole days, so both end days are included.
            minutos = 0;
            string strSQL = "SELECT SUM(minutos) AS minutos FROM TIEMPO WHERE idTarea=? AND DateValue(fecha) BETWEEN DateValue(?) AND DateValue(?)";
            OleDbConnection  con = new OleDbConnection(Global.STRCONEXIONDB);
            try
            {
                con.Open();
                OleDbCommand cmd = new OleDbCommand(strSQL, con);
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                // Parameters must be added in the order of the ? placeholders: task id, then
                // start, then end. Passing .Date drops the time of day, so a range from day 1 to
                // day 3 counts rows on days 1, 2 and 3. A start after the end matches nothing and
                // leaves 0.
                cmd.Parameters.Add("@desde", OleDbType.Date).Value = fechaTareaDesde.Date;
                cmd.Parameters.Add("@hasta", OleDbType.Date).Value = fechaTareaHasta.Date;
                OleDbDataReader reader = cmd.ExecuteReader();
                // A range with no rows gives a NULL sum, which leaves the 0 set above.
                if (reader.Read() && !reader.IsDBNull(0))
                    minutos = reader.GetInt32(0);
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al calcular el tiempo consumido por la tarea "+strIdTarea+" entre las fechas "+LibFechas.strFechaDDMMAAAA(fechaTareaDesde)+" y "+LibFechas.strFechaDDMMAAAA(fechaTareaHasta));
                return false;
            }
            return true;
        }


        public static bool dbEliminarTiempoTarea(string strIdTarea)
        {
            OleDbConnection con = new OleDbConnection(Global.STRCONEXIONDB);
            // Removes the time rows of the task on every date; deleting zero rows still counts as
            // success.
            OleDbCommand cmd = new OleDbCommand("DELETE FROM TIEMPO WHERE idTarea=?",con);
            try
            {
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al eliminar los tiempos de la tarea "+strIdTarea.Trim()+".");
                return false;
            }
            return true;
        }

        public static bool dbEliminarTiempoTarea(string strIdTarea, DateTime fechaTarea)
        {
            OleDbConnection con = new OleDbConnection(Global.STRCONEXIONDB);
            OleDbCommand cmd = new OleDbCommand("DELETE FROM TIEMPO WHERE idTarea=? AND DateValue(fecha)=DateValue(?)",con);
            try
            {
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                // Added after the id to follow the placeholder order, and typed as a date so no
                // text conversion is involved.
                cmd.Parameters.Add("@fecha", OleDbType.Date).Value = fechaTarea.Date;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al eliminar el tiempo de la tarea "+strIdTarea.Trim()+" en la fecha "+LibFechas.strFechaDDMMAAAA(fechaTarea));
                return false;
            }
            return true;
        }

        public static bool dbExisteTiempoTarea(string strIdTarea, ref bool existe)
        {
            // Cleared first so the failure path reports false.
            existe = false;
            OleDbConnection con = new OleDbConnection(Global.STRCONEXIONDB);
            try
            {
                con.Open();
                // existe becomes true when the count is at least one.
                OleDbCommand cmd = new OleDbCommand("SELECT COUNT(idTiempo) FROM TIEMPO WHERE idTarea=?",con);
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                OleDbDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    existe = reader.GetInt32(0) > 0;
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al verificar existencia de registros de tiempo para la tarea "+strIdTarea+".");
                return false;
            }
            return true;
        }

        public static bool dbExisteTiempoTarea(string strIdTarea, DateTime fechaTarea, ref bool existe)
        {
            existe = false;
            // Same count restricted to one day. A true result means dbSumarTiempoTarea or
            // dbActualizarTiempoTarea with that day will find a row, while false means only
            // dbInsertarTiempoTarea will record anything.
            string strSelect = "SELECT COUNT(idTiempo) FROM TIEMPO WHERE idTarea=? AND DateValue(fecha)=DateValue('"+fechaTarea.ToShortDateString().Trim()+"')";
            OleDbConnection con = new OleDbConnection(Global.STRCONEXIONDB);
            try
            {
                con.Open();
                OleDbCommand cmd = new OleDbCommand(strSelect,con);
                cmd.Parameters.AddWithValue("@idTarea", int.Parse(strIdTarea.Trim()));
                OleDbDataReader reader = cmd.ExecuteReader();
                if(reader.Read()) 
                {
                    int counter = reader.GetInt32(0);
                    if (counter > 0)
                        existe = true;
                }
                con.Close();
            }
            catch(Exception)
            {
                con.Close();
                MessageBox.Show("ERROR al verificar existencia de registro de tiempo hoy para la tarea "+strIdTarea+".");
                return false;
            }
            return true;
        }
        #endregion
    }
}
