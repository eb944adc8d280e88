/*
 * Shows the time logged on one day, as a read-only grid of project reference, task reference, task
 * name and time, together with a calendar for choosing the day. The constructor and the calendar's
 * DateSelected handler follow the same path: they ask Tiempo for the day's total minutes, put the
 * date and that total in the grid caption, then reload the dataset through
 * cargarDataSetActividades. The adapter and connection built by the designer get a new connection
 * string and query before each load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ELVARIO
{
	/// <summary>
	/// Descripción breve de FormCalendarioActividades.
	/// </summary>
	public class FormCalendarioActividades : System.Windows.Forms.Form
	{
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterActividades;
		private System.Data.OleDb.OleDbConnection oleDbConnectionActividades;
		private DataSetActividades dataSetActividades;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommandActividades;
		private System.Windows.Forms.DataGrid dataGridActividades;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleTiemposDiarios;
		private System.Windows.Forms.DataGridTextBoxColumn activRefProyecto;
		private System.Windows.Forms.DataGridTextBoxColumn activRefTarea;
		private System.Windows.Forms.DataGridTextBoxColumn activNombreTarea;
		private System.Windows.Forms.DataGridTextBoxColumn activTiempoEmpleado;
		private System.Windows.Forms.Panel panelTiempos;
		private System.Windows.Forms.Panel panelCalendario;
		private System.Windows.Forms.MonthCalendar monthCalendarActividades;
		private System.Windows.Forms.Panel panelAceptar;
		private System.Windows.Forms.Button buttonAceptar;
		private System.Windows.Forms.PictureBox pictureBoxCalendario;
		/// <summary>
		/// Variable del diseñador requerida
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormCalendarioActividades()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms.
			//
			InitializeComponent();

			// Obtenemos el tiempo consumido en la fecha actual
			int minutosDia=0;
			// DateTime.Today has no time part, so the date string built below holds only the day.
			DateTime fechaHoy = DateTime.Today;
			// The day's total minutes come back through the ref argument; minutosDia stays 0 if
			// the call does not assign it.
			Tiempo.dbObtenerTiempoFecha(fechaHoy,ref minutosDia);
			string strTiempo = Tiempo.strTiempoHorasMinutos(minutosDia);

			// Mostramos el tiempo consumido en la fecha actual en el caption
			string strFechaSeleccionada = fechaHoy.ToShortDateString().Trim();
			this.dataGridActividades.CaptionText = "Registro de tiempos consumidos ("+
				strFechaSeleccionada+" - Tiempo registrado: "+ strTiempo+")";

			// Cargamos los datos en el dataset
			cargarDataSetActividades(this.dataSetActividades,strFechaSeleccionada);

			// Establecemos el foco en el datagrid
			this.dataGridActividades.Focus();
			// Seleccionamos por defecto el botón Aceptar
			this.buttonAceptar.Select();
		}

		/// <summary>
		/// Limpiar los recursos que se estén utilizando
		/// </summary>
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
		/// <summary>
		/// Método necesario para admitir el Diseñador, no se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCalendarioActividades));
			this.panelTiempos = new System.Windows.Forms.Panel();
			this.dataGridActividades = new System.Windows.Forms.DataGrid();
			this.dataSetActividades = new ELVARIO.DataSetActividades();
			this.dataGridTableStyleTiemposDiarios = new System.Windows.Forms.DataGridTableStyle();
			this.activRefProyecto = new System.Windows.Forms.DataGridTextBoxColumn();
			this.activRefTarea = new System.Windows.Forms.DataGridTextBoxColumn();
			this.activNombreTarea = new System.Windows.Forms.DataGridTextBoxColumn();
			this.activTiempoEmpleado = new System.Windows.Forms.DataGridTextBoxColumn();
			this.oleDbDataAdapterActividades = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbSelectCommandActividades = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnectionActividades = new System.Data.OleDb.OleDbConnection();
			this.panelCalendario = new System.Windows.Forms.Panel();
			this.pictureBoxCalendario = new System.Windows.Forms.PictureBox();
			this.monthCalendarActividades = new System.Windows.Forms.MonthCalendar();
			this.panelAceptar = new System.Windows.Forms.Panel();
			this.buttonAceptar = new System.Windows.Forms.Button();
			this.panelTiempos.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridActividades)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetActividades)).BeginInit();
			this.panelCalendario.SuspendLayout();
			this.panelAceptar.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTiempos
			// 
			this.panelTiempos.BackColor = System.Drawing.Color.White;
			this.panelTiempos.Controls.Add(this.dataGridActividades);
			this.panelTiempos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTiempos.Location = new System.Drawing.Point(0, 0);
			this.panelTiempos.Name = "panelTiempos";
			this.panelTiempos.Size = new System.Drawing.Size(506, 360);
			this.panelTiempos.TabIndex = 0;
			// 
			// dataGridActividades
			// 
			this.dataGridActividades.AllowNavigation = false;
			this.dataGridActividades.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dataGridActividades.BackgroundColor = System.Drawing.Color.White;
			this.dataGridActividades.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridActividades.CaptionBackColor = System.Drawing.Color.Navy;
			this.dataGridActividades.CaptionText = "Registro de tiempos consumidos";
			this.dataGridActividades.DataMember = "TIEMPO";
			this.dataGridActividades.DataSource = this.dataSetActividades;
			this.dataGridActividades.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dataGridActividades.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridActividades.Location = new System.Drawing.Point(0, 176);
			this.dataGridActividades.Name = "dataGridActividades";
			this.dataGridActividades.ReadOnly = true;
			this.dataGridActividades.RowHeadersVisible = false;
			this.dataGridActividades.RowHeaderWidth = 20;
			this.dataGridActividades.Size = new System.Drawing.Size(506, 184);
			this.dataGridActividades.TabIndex = 0;
			this.dataGridActividades.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																											 this.dataGridTableStyleTiemposDiarios});
			this.dataGridActividades.CurrentCellChanged += new System.EventHandler(this.dataGridActividades_CurrentCellChanged);
			// 
			// dataSetActividades
			// 
			this.dataSetActividades.DataSetName = "DataSetActividades";
			this.dataSetActividades.Locale = new System.Globalization.CultureInfo("es-ES");
			// 
			// dataGridTableStyleTiemposDiarios
			// 
			this.dataGridTableStyleTiemposDiarios.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dataGridTableStyleTiemposDiarios.DataGrid = this.dataGridActividades;
			this.dataGridTableStyleTiemposDiarios.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																															   this.activRefProyecto,
																															   this.activRefTarea,
																															   this.activNombreTarea,
																															   this.activTiempoEmpleado});
			this.dataGridTableStyleTiemposDiarios.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyleTiemposDiarios.MappingName = "TIEMPO";
			this.dataGridTableStyleTiemposDiarios.ReadOnly = true;
			this.dataGridTableStyleTiemposDiarios.RowHeaderWidth = 20;
			// 
			// activRefProyecto
			// 
			this.activRefProyecto.Format = "";
			this.activRefProyecto.FormatInfo = null;
			this.activRefProyecto.HeaderText = "Ref.Proyecto";
			this.activRefProyecto.MappingName = "pReferencia";
			this.activRefProyecto.NullText = "?";
			this.activRefProyecto.ReadOnly = true;
			this.activRefProyecto.Width = 120;
			// 
			// activRefTarea
			// 
			this.activRefTarea.Format = "";
			this.activRefTarea.FormatInfo = null;
			this.activRefTarea.HeaderText = "Ref.Tarea";
			this.activRefTarea.MappingName = "tReferencia";
			this.activRefTarea.NullText = "?";
			this.activRefTarea.ReadOnly = true;
			this.activRefTarea.Width = 75;
			// 
			// activNombreTarea
			// 
			this.activNombreTarea.Format = "";
			this.activNombreTarea.FormatInfo = null;
			this.activNombreTarea.HeaderText = "Nombre de la tarea";
			this.activNombreTarea.MappingName = "tNombre";
			this.activNombreTarea.NullText = "?";
			this.activNombreTarea.ReadOnly = true;
			this.activNombreTarea.Width = 200;
			// 
			// activTiempoEmpleado
			// 
			this.activTiempoEmpleado.Format = "";
			this.activTiempoEmpleado.FormatInfo = null;
			this.activTiempoEmpleado.HeaderText = "Tiempo";
			this.activTiempoEmpleado.MappingName = "strTiempo";
			this.activTiempoEmpleado.NullText = "?";
			this.activTiempoEmpleado.ReadOnly = true;
			this.activTiempoEmpleado.Width = 60;
			// 
			// oleDbDataAdapterActividades
			// 
			this.oleDbDataAdapterActividades.SelectCommand = this.oleDbSelectCommandActividades;
			this.oleDbDataAdapterActividades.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																												  new System.Data.Common.DataTableMapping("Table", "TIEMPO", new System.Data.Common.DataColumnMapping[] {
																																																							new System.Data.Common.DataColumnMapping("pIdProyecto", "pIdProyecto"),
																																																							new System.Data.Common.DataColumnMapping("tIdProyecto", "tIdProyecto"),
																																																							new System.Data.Common.DataColumnMapping("tIdTarea", "tIdTarea"),
																																																							new System.Data.Common.DataColumnMapping("minutosTarea", "minutosTarea"),
																																																							new System.Data.Common.DataColumnMapping("pReferencia", "pReferencia"),
																																																							new System.Data.Common.DataColumnMapping("tReferencia", "tReferencia"),
																																																							new System.Data.Common.DataColumnMapping("tNombre", "tNombre"),
																																																							new System.Data.Common.DataColumnMapping("strTiempo", "strTiempo")})});
			// 
			// oleDbSelectCommandActividades
			// 
			this.oleDbSelectCommandActividades.CommandText = "SELECT P.idProyecto AS pIdProyecto, T.idProyecto AS tIdProyecto, T.idTarea AS tIdT" +
				"area, TP.minutos AS minutosTarea, P.referencia AS pReferencia, T.referencia AS " +
				"tReferencia, T.nombre AS tNombre, TP.minutos AS strTiempo FROM ((TIEMPO TP INNER" +
				" JOIN TAREA T ON TP.idTarea = T.idTarea) INNER JOIN PROYECTO P ON T.idProyecto =" +
				" P.idProyecto) WHERE (TP.fecha = ?) ORDER BY TP.minutos DESC";
			this.oleDbSelectCommandActividades.Connection = this.oleDbConnectionActividades;
			this.oleDbSelectCommandActividades.Parameters.Add(new System.Data.OleDb.OleDbParameter("fecha", System.Data.OleDb.OleDbType.DBDate, 0, "fecha"));
			// 
			// oleDbConnectionActividades
			// 
			this.oleDbConnectionActividades.ConnectionString = @"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=""C:\home\desarrollo\proyectos\ELVARIO\data\elvario.mdb"";Jet OLEDB:Engine Type=5;Provider=""Microsoft.Jet.OLEDB.4.0"";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Mode=Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
			// 
			// panelCalendario
			// 
			this.panelCalendario.BackColor = System.Drawing.Color.White;
			this.panelCalendario.Controls.Add(this.pictureBoxCalendario);
			this.panelCalendario.Controls.Add(this.monthCalendarActividades);
			this.panelCalendario.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCalendario.Location = new System.Drawing.Point(0, 0);
			this.panelCalendario.Name = "panelCalendario";
			this.panelCalendario.Size = new System.Drawing.Size(506, 176);
			this.panelCalendario.TabIndex = 3;
			// 
			// pictureBoxCalendario
			// 
			this.pictureBoxCalendario.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCalendario.Image")));
			this.pictureBoxCalendario.Location = new System.Drawing.Point(435, 6);
			this.pictureBoxCalendario.Name = "pictureBoxCalendario";
			this.pictureBoxCalendario.Size = new System.Drawing.Size(68, 165);
			this.pictureBoxCalendario.TabIndex = 2;
			this.pictureBoxCalendario.TabStop = false;
			// 
			// monthCalendarActividades
			// 
			this.monthCalendarActividades.CalendarDimensions = new System.Drawing.Size(2, 1);
			this.monthCalendarActividades.Location = new System.Drawing.Point(0, 0);
			this.monthCalendarActividades.MaxSelectionCount = 1;
			this.monthCalendarActividades.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.monthCalendarActividades.Name = "monthCalendarActividades";
			this.monthCalendarActividades.TabIndex = 1;
			this.monthCalendarActividades.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendarActividades_DateSelected);
			// 
			// panelAceptar
			// 
			this.panelAceptar.BackColor = System.Drawing.Color.White;
			this.panelAceptar.Controls.Add(this.buttonAceptar);
			this.panelAceptar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelAceptar.Location = new System.Drawing.Point(0, 330);
			this.panelAceptar.Name = "panelAceptar";
			this.panelAceptar.Size = new System.Drawing.Size(506, 30);
			this.panelAceptar.TabIndex = 4;
			// 
			// buttonAceptar
			// 
			this.buttonAceptar.BackColor = System.Drawing.SystemColors.Control;
			this.buttonAceptar.Location = new System.Drawing.Point(224, 4);
			this.buttonAceptar.Name = "buttonAceptar";
			this.buttonAceptar.TabIndex = 4;
			this.buttonAceptar.Text = "&Aceptar";
			this.buttonAceptar.Click += new System.EventHandler(this.buttonAceptar_Click);
			// 
			// FormCalendarioActividades
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(506, 360);
			this.Controls.Add(this.panelAceptar);
			this.Controls.Add(this.panelCalendario);
			this.Controls.Add(this.panelTiempos);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormCalendarioActividades";
			this.ShowInTaskbar = false;
			this.Text = "Calendario de actividades";
			this.panelTiempos.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridActividades)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetActividades)).EndInit();
			this.panelCalendario.ResumeLayout(false);
			this.panelAceptar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns 0 when Fill throws, after logging the error, and 1 otherwise; the dataset is
		/// cleared first, so a failed load leaves it empty.
		/// </summary>
		private int cargarDataSetActividades(ELVARIO.DataSetActividades ds, string strFechaSeleccionada)
		{
			// Añadimos la cadena de conexión a los comandos del adaptador

			this.oleDbDataAdapterActividades.SelectCommand.Connection.ConnectionString=Global.STRCONEXIONDB;
	
			// This query replaces the designer's query on every load. The display text is built in
			// SQL: 135 minutes gives 135\60 = 2 hours and 135 mod 60 = 15 minutes, joined with 'h
			// ' and 'm'. DateValue on both sides compares only the day part, so rows whose fecha
			// carries a time still match.
			this.oleDbDataAdapterActividades.SelectCommand.CommandText=

				"SELECT P.idProyecto AS pIdProyecto, T.idProyecto AS tIdProyecto, T.idTarea AS tIdTarea,"+
				"        P.referencia AS pReferencia, T.referencia AS tReferencia, T.nombre AS tNombre, TP.fecha AS tpFecha,"+
				"        TP.minutos AS minutosTarea, str(TP.minutos\\60) & 'h ' & str(TP.minutos mod 60) & 'm' AS strTiempo"+
				"   FROM TIEMPO TP, TAREA T, PROYECTO P"+
				"  WHERE TP.idTarea=T.idTarea AND T.idProyecto=P.idProyecto AND "+
				"DateValue(TP.fecha)=DateValue(?) ORDER BY TP.minutos DESC";
		
				// minutos\\60 -> minutosDIV60
				// minutos mod 60 -> minutosMOD60

			// La fecha se pasa como parámetro de la consulta
			this.oleDbDataAdapterActividades.SelectCommand.Parameters.Clear();
			// The date goes in as text, in the short-date form of the current culture, and
			// DateValue in the query parses it.
			this.oleDbDataAdapterActividades.SelectCommand.Parameters.Add("fecha", System.Data.OleDb.OleDbType.VarWChar).Value = strFechaSeleccionada;

			// Volcamos los datos en el dataset
			LibGeneral.desligarDataGrid(this.dataGridActividades);
			// Without this, rows from the previously shown day would stay next to the new ones.
			ds.Clear();
			try
			{
				this.oleDbDataAdapterActividades.Fill(ds);
			}
			catch (Exception)
			{
				LogError.escribirLinea("Calendario de actividades: Error obteniendo datos de TIEMPO para DataSet");
				return 0;
			}
			finally
			{
				// Being in finally, enlazarDataGrid runs whether Fill succeeds or fails, after
				// desligarDataGrid was called above.
				LibGeneral.enlazarDataGrid(this.dataGridActividades, ds, "TIEMPO");
			}
			// No ponemos el número de registros en el DataGrid
			return 1;
		}

		private void monthCalendarActividades_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			int minutosDia=0;
			// MaxSelectionCount is 1, so e.Start is the only selected date.
			DateTime fechaSeleccionada = e.Start;
			Tiempo.dbObtenerTiempoFecha(fechaSeleccionada,ref minutosDia);
			string strTiempo = Tiempo.strTiempoHorasMinutos(minutosDia);
			string strFechaSeleccionada = fechaSeleccionada.ToShortDateString().Trim();
			// The caption is built the same way as in the constructor; change both together to
			// keep them matching.
			this.dataGridActividades.CaptionText = "Registro de tiempos consumidos ("+strFechaSeleccionada+" - Tiempo registrado: "+ strTiempo+")";

			cargarDataSetActividades(this.dataSetActividades,strFechaSeleccionada);
			
			// Establecemos el foco en el datagrid
			this.dataGridActividades.Focus();
			// Seleccionamos por defecto el botón Aceptar
			this.buttonAceptar.Select();
		}

		private void dataGridActividades_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Any click on a cell clears the row highlight and sends focus back to the calendar,
			// so the grid works only as a display.
			this.dataGridActividades.UnSelect(this.dataGridActividades.CurrentRowIndex);
			this.monthCalendarActividades.Focus();
		}

		private void buttonAceptar_Click(object sender, System.EventArgs e)
		{
			// Closing is the button's only action; nothing else is saved or returned.
			this.Close();
		}
	}
}
