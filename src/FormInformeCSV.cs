/*
 * Shows a dialog where the user picks a date range and a text encoding, then writes the matching
 * time records to a semicolon-separated file. Accepting builds a default file name from the two
 * dates and opens a save dialog. It then creates the file in the chosen encoding and writes a
 * header. Next it queries time entries joined to their task and project and writes one line per
 * entry. Errors are shown in message boxes instead of being thrown, and the form closes after each
 * path through the Accept handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using System.Text.RegularExpressions;



namespace ELVARIO
{
	/// <summary>
	/// Diálogo para generar ficheros informe CSV.
	/// </summary>
	public class FormInformeCSV : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelRangoFechas;
		private System.Windows.Forms.Panel panelAceptar;
		private System.Windows.Forms.Button btAceptar;
		private System.Windows.Forms.Button btCancelar;
		private System.Windows.Forms.GroupBox groupBoxRangoFechas;
		private System.Windows.Forms.DateTimePicker dtpDesde;
		private System.Windows.Forms.DateTimePicker dtpHasta;
		private System.Windows.Forms.Label labelDesde;
		private System.Windows.Forms.Label labelHasta;
		private System.Windows.Forms.SaveFileDialog saveFileDialogInformeCSV;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox cbCodificacion;
		private System.Windows.Forms.Label labelCodificacion;

		public FormInformeCSV()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de Windows Forms
		private void InitializeComponent()
		{
			this.panelRangoFechas = new System.Windows.Forms.Panel();
			this.panelAceptar = new System.Windows.Forms.Panel();
			this.btAceptar = new System.Windows.Forms.Button();
			this.btCancelar = new System.Windows.Forms.Button();
			this.groupBoxRangoFechas = new System.Windows.Forms.GroupBox();
			this.dtpDesde = new System.Windows.Forms.DateTimePicker();
			this.dtpHasta = new System.Windows.Forms.DateTimePicker();
			this.labelDesde = new System.Windows.Forms.Label();
			this.labelHasta = new System.Windows.Forms.Label();
			this.saveFileDialogInformeCSV = new System.Windows.Forms.SaveFileDialog();
			this.cbCodificacion = new System.Windows.Forms.ComboBox();
			this.labelCodificacion = new System.Windows.Forms.Label();
			this.panelRangoFechas.SuspendLayout();
			this.panelAceptar.SuspendLayout();
			this.groupBoxRangoFechas.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRangoFechas
			// 
			this.panelRangoFechas.Controls.Add(this.groupBoxRangoFechas);
			this.panelRangoFechas.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelRangoFechas.Location = new System.Drawing.Point(0, 0);
			this.panelRangoFechas.Name = "panelRangoFechas";
			this.panelRangoFechas.Size = new System.Drawing.Size(338, 106);
			this.panelRangoFechas.TabIndex = 0;
			// 
			// panelAceptar
			// 
			this.panelAceptar.Controls.Add(this.btCancelar);
			this.panelAceptar.Controls.Add(this.btAceptar);
			this.panelAceptar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelAceptar.Location = new System.Drawing.Point(0, 66);
			this.panelAceptar.Name = "panelAceptar";
			this.panelAceptar.Size = new System.Drawing.Size(338, 40);
			this.panelAceptar.TabIndex = 1;
			// 
			// btAceptar
			// 
			this.btAceptar.Location = new System.Drawing.Point(94, 9);
			this.btAceptar.Name = "btAceptar";
			this.btAceptar.TabIndex = 0;
			this.btAceptar.Text = "&Aceptar";
			this.btAceptar.Click += new System.EventHandler(this.btAceptar_Click);
			// 
			// btCancelar
			// 
			this.btCancelar.Location = new System.Drawing.Point(169, 9);
			this.btCancelar.Name = "btCancelar";
			this.btCancelar.TabIndex = 1;
			this.btCancelar.Text = "&Cancelar";
			this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
			// 
			// groupBoxRangoFechas
			// 
			this.groupBoxRangoFechas.Controls.Add(this.labelCodificacion);
			this.groupBoxRangoFechas.Controls.Add(this.cbCodificacion);
			this.groupBoxRangoFechas.Controls.Add(this.labelHasta);
			this.groupBoxRangoFechas.Controls.Add(this.labelDesde);
			this.groupBoxRangoFechas.Controls.Add(this.dtpHasta);
			this.groupBoxRangoFechas.Controls.Add(this.dtpDesde);
			this.groupBoxRangoFechas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxRangoFechas.Location = new System.Drawing.Point(0, 0);
			this.groupBoxRangoFechas.Name = "groupBoxRangoFechas";
			this.groupBoxRangoFechas.Size = new System.Drawing.Size(338, 64);
			this.groupBoxRangoFechas.TabIndex = 0;
			this.groupBoxRangoFechas.TabStop = false;
			this.groupBoxRangoFechas.Text = "Periodo de tiempo";
			// 
			// dtpDesde
			// 
			this.dtpDesde.CustomFormat = "dd/MM/yyyy";
			this.dtpDesde.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDesde.Location = new System.Drawing.Point(8, 32);
			this.dtpDesde.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dtpDesde.Name = "dtpDesde";
			this.dtpDesde.Size = new System.Drawing.Size(96, 20);
			this.dtpDesde.TabIndex = 0;
			// 
			// dtpHasta
			// 
			this.dtpHasta.CustomFormat = "dd/MM/yyyy";
			this.dtpHasta.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpHasta.Location = new System.Drawing.Point(120, 32);
			this.dtpHasta.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dtpHasta.Name = "dtpHasta";
			this.dtpHasta.Size = new System.Drawing.Size(96, 20);
			this.dtpHasta.TabIndex = 1;
			// 
			// labelDesde
			// 
			this.labelDesde.Location = new System.Drawing.Point(8, 16);
			this.labelDesde.Name = "labelDesde";
			this.labelDesde.Size = new System.Drawing.Size(40, 16);
			this.labelDesde.TabIndex = 2;
			this.labelDesde.Text = "Desde";
			// 
			// labelHasta
			// 
			this.labelHasta.Location = new System.Drawing.Point(120, 16);
			this.labelHasta.Name = "labelHasta";
			this.labelHasta.Size = new System.Drawing.Size(48, 16);
			this.labelHasta.TabIndex = 3;
			this.labelHasta.Text = "Hasta";
			// 
			// cbCodificacion
			// 
			this.cbCodificacion.Items.AddRange(new object[] {
                                                                "Por defecto",
                                                                "ASCII",
                                                                "Unicode",
                                                                "UTF-7",
                                                                "UTF-8"});
			this.cbCodificacion.Location = new System.Drawing.Point(232, 32);
			this.cbCodificacion.Name = "cbCodificacion";
			this.cbCodificacion.Size = new System.Drawing.Size(96, 21);
			this.cbCodificacion.TabIndex = 4;
			this.cbCodificacion.Text = "Por defecto";				
			// 
			// labelCodificacion
			// 
			this.labelCodificacion.Location = new System.Drawing.Point(232, 16);
			this.labelCodificacion.Name = "labelCodificacion";
			this.labelCodificacion.Size = new System.Drawing.Size(80, 16);
			this.labelCodificacion.TabIndex = 5;
			this.labelCodificacion.Text = "Codificación";	
			// 
			// FormInformeCSV
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(338, 106);
			this.Controls.Add(this.panelAceptar);
			this.Controls.Add(this.panelRangoFechas);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInformeCSV";
			this.ShowInTaskbar = false;
			this.Text = "Informe CSV";
			this.panelRangoFechas.ResumeLayout(false);
			this.panelAceptar.ResumeLayout(false);
			this.groupBoxRangoFechas.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Cancel closes the form without touching any file or the database.
		/// </summary>
		private void btCancelar_Click(object sender, System.EventArgs e)
		{
			Close();		
		}

		private void btAceptar_Click(object sender, System.EventArgs e)
		{
			DateTime fechaInicio = dtpDesde.Value;
			DateTime fechaFin = dtpHasta.Value;
			// Builds a yyyyMMdd string by zero-padding month and day, so month 3 and day 5 become
			// "03" and "05" after the year, and the suggested names sort by date.
			String sInicio = (fechaInicio.Year.ToString()).Trim() 
				+ (fechaInicio.Month.ToString()).Trim().PadLeft(2, '0') 
				+ (fechaInicio.Day.ToString()).Trim().PadLeft(2, '0');
			String sFin = (fechaFin.Year.ToString()).Trim() 
				+ (fechaFin.Month.ToString()).Trim().PadLeft(2, '0') 
				+ (fechaFin.Day.ToString()).Trim().PadLeft(2, '0');

			saveFileDialogInformeCSV.Title = "Fichero CSV a generar";
			saveFileDialogInformeCSV.InitialDirectory = Global.PATHLOG;
			saveFileDialogInformeCSV.DefaultExt = "csv";
			// The suggested name takes the form start-end.csv using the two yyyyMMdd strings.
			saveFileDialogInformeCSV.FileName = sInicio + "-" + sFin + ".csv";
			if( saveFileDialogInformeCSV.ShowDialog() == DialogResult.OK)
			{
				//Proceso de obtención de los datos a volcar
				String cadenaInsercion = ""; //Usada para cada campo leído
				String buffer = "";

				//Creamos la consulta
				String consulta = "SELECT TPO.fecha, P.referencia, P.nombre, T.referencia, T.nombre, TPO.minutos " +
					"  FROM TIEMPO TPO, TAREA T, PROYECTO P " +
					" WHERE TPO.idTarea=T.idTarea AND T.idProyecto=P.idProyecto " +
					"   AND DateValue(TPO.fecha)   " +
					"       BETWEEN DateValue(?) AND DateValue(?) " +
					" ORDER BY TPO.fecha "; 
				
				// Creamos la conexión de datos
				OleDbConnection conexion = new OleDbConnection(Global.STRCONEXIONDB);

				//Creamos el fichero
				try
				{
					FileStream _fs = new FileStream(saveFileDialogInformeCSV.FileName, FileMode.Create);
					StreamWriter flujoSalida;
					// Any text not listed below, including "Por defecto" or text the user types
					// into the combo, falls through to Encoding.Default. Each writer uses a
					// 512-character buffer over the same FileStream.
					switch (cbCodificacion.Text.Trim())
					{
						case "ASCII" :
							 flujoSalida = new StreamWriter(_fs, System.Text.Encoding.ASCII, 512);
							break;
						case "Unicode" :
							flujoSalida = new StreamWriter(_fs, System.Text.Encoding.Unicode, 512);
							break;
						case "UTF-7" :
							flujoSalida = new StreamWriter(_fs, System.Text.Encoding.UTF7, 512);							
							break;
						case "UTF-8" :
							flujoSalida = new StreamWriter(_fs, System.Text.Encoding.UTF8, 512);
							break;
						default:
							flujoSalida = new StreamWriter(_fs, System.Text.Encoding.Default, 512);
							break;
					}
					
					//Escribimos la cabecera
					flujoSalida.WriteLine("Fecha;Ref.Proyecto;Nombre de proyecto;Ref.Tarea;Nombre de tarea;Tiempo empleado;(minutos);");

					try
					{	
						//Abrimos la conexión
						conexion.Open();
						//Creamos el objeto "command"
						OleDbCommand sqlCommand = new OleDbCommand(consulta, conexion);
						// OleDb binds "?" placeholders by position, not by name, so these two Adds
						// must stay in this order. With .Date and DateValue on both sides, both
						// ends of the range are inclusive whole days.
						sqlCommand.Parameters.Add("@desde", OleDbType.Date).Value = dtpDesde.Value.Date;
						sqlCommand.Parameters.Add("@hasta", OleDbType.Date).Value = dtpHasta.Value.Date;
						OleDbDataReader lectorTareas = sqlCommand.ExecuteReader();
						while (lectorTareas.Read())
						{	
							//Obtenemos fecha
							cadenaInsercion = lectorTareas.GetDateTime(0).ToShortDateString().Trim();
							// A field containing a comma, semicolon or double quote is wrapped in
							// double quotes. The date is not quote-doubled, unlike the text
							// columns below.
							buffer += (Regex.IsMatch(cadenaInsercion, @"[,;""]+") ? "\"" + cadenaInsercion + "\"" : cadenaInsercion) + ";";
							
							// Columns 1 to 4 are the project and task reference and name. Inner
							// quotes are doubled before wrapping, so a"b is written as "a""b".
							for (int i = 1; i < 5; i++)
							{
								//Obtenemos una columna y le duplicamos las comillas dobles por si es necesario
								cadenaInsercion = (lectorTareas.GetValue(i).ToString().Trim().Replace("\"", "\"\""));

								//Obtenemos una columna
								buffer += ( Regex.IsMatch(cadenaInsercion, @"[,;""]+") ? "\"" +cadenaInsercion + "\"" : cadenaInsercion) + ";";
							}
						
	
							//Obtenemos horas y minutos empleados
							cadenaInsercion = ((lectorTareas.GetValue(5)).ToString().Trim());
							// The minute total is split for display, so 135 gives "2h 15m"
							// followed by the raw 135. This matches the two time columns of the
							// header. A value that does not parse raises an exception that the
							// inner catch handles.
							int  horasEmpleadas = int.Parse(cadenaInsercion) / 60;
							int  minutosEmpleados = int.Parse(cadenaInsercion) % 60;
						

							// Montamos el tiempo empleado en horas y minutos
							buffer += horasEmpleadas + "h " + minutosEmpleados + "m;" + cadenaInsercion + ";";
							cadenaInsercion = "";

							//Escribimos la linea al fichero
							flujoSalida.WriteLine(buffer);
							// Flushing after each row means the lines already written stay in the
							// file if a later row fails.
							flujoSalida.Flush();
							buffer = "";
						}
	
						//Cerramos la conexión
						conexion.Close();
					}
					catch (Exception)
					{
						// A read error is reported and the connection closed. The header and the
						// rows written so far stay in the file, and the stream is still closed below.
						conexion.Close();
						System.Windows.Forms.MessageBox.Show("ERROR al obtener tareas para volcado CSV");
					}

					//Cierre del fichero
					flujoSalida.Flush();
					// The writer is flushed first so its buffered text reaches the FileStream
					// before the stream is closed.
					_fs.Flush();
					_fs.Close();
				}
				catch (Exception)
				{
					// Reached when the file cannot be created or written, for example a locked or
					// read-only path.
					System.Windows.Forms.MessageBox.Show("No se puede escribir el fichero " + saveFileDialogInformeCSV.FileName);
				}

			}
			// The form closes whether the save was cancelled, succeeded or failed.
			Close();
		}
	}
}
