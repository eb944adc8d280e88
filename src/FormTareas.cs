/*
 * Shows every task joined with its project in a read-only grid, with detail tabs for the selected
 * task, its recorded times and its project. The constructor and the filter combo load tasks
 * through cargarDataSetTareas. Each change of grid row reloads that task's times through
 * actualizarDatagridTiempos, which also totals the consumed minutes and colours the remaining
 * estimate. The bound text boxes always show the grid's current row, so tbIdTarea.Text serves as
 * the selected task id for reloading, timing, deleting, saving and adjusting. Editing runs as a
 * two-step mode: BeginEdit on the bound row, then either a validated save through Tarea or
 * CancelCurrentEdit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using ELVARIO;

namespace ELVARIO
{
	/// <summary>
	/// Task control window; its detail controls are bound to the TAREA table of dataSetTareas, and
	/// the times grid to the TIEMPO table of dataSetTiempos.
	/// </summary>
	public class FormTareas : System.Windows.Forms.Form
	{
        /// <summary>
        /// Static, so the last reference and name searched are shared by every open instance and
        /// offered again the next time the search dialog opens.
        /// </summary>
        public static string strBusquedaReferencia = "";
        public static string strBusquedaNombre = "";

		private System.Windows.Forms.Panel panelLista;
		private System.Windows.Forms.DataGrid dataGridTareas;
		private System.Windows.Forms.Panel panelAcciones;
		private System.Windows.Forms.TabControl tabControlTareas;
		private System.Windows.Forms.TabPage tabPageTarea;
		private System.Windows.Forms.TabPage tabPageProyecto;
		private System.Windows.Forms.Panel panelDetalle;

		private System.Windows.Forms.PictureBox pictureBoxTarea;
		private System.Windows.Forms.ErrorProvider errorProviderTarea;
		private System.Windows.Forms.TabPage tabPageTiempos;
		private System.Windows.Forms.Panel panelTiempos;
		private System.Windows.Forms.Panel panelAjustar;
		private System.Windows.Forms.DataGrid dataGridTiempos;
		private System.Windows.Forms.Button buttonAjustar;
		private System.Windows.Forms.Panel panelOperaciones;
		private System.Windows.Forms.Button buttonEliminar;
		private System.Windows.Forms.Button buttonEditar;

		private System.Windows.Forms.ComboBox cbEstado;
		private System.Windows.Forms.Label lbEstado;
		private System.Windows.Forms.Label lbFechaAlta;
		private System.Windows.Forms.DateTimePicker dtpFechaAlta;
		private System.Windows.Forms.Label lbObservaciones;
		private System.Windows.Forms.Label lbDescripcion;
		private System.Windows.Forms.Label lbNombre;
		private System.Windows.Forms.Label lbReferencia;
		private System.Windows.Forms.Label lbIdProyecto;
		private System.Windows.Forms.TextBox tbObservaciones;
		private System.Windows.Forms.TextBox tbDescripcion;
		private System.Windows.Forms.TextBox tbReferencia;
		private System.Windows.Forms.TextBox tbNombre;
		private System.Windows.Forms.TextBox tbIdProyecto;

		private System.Windows.Forms.ComboBox cbEstadoTarea;
		private System.Windows.Forms.Label lbEstadoTarea;
		private System.Windows.Forms.Label lbAltaTarea;
		private System.Windows.Forms.DateTimePicker dtpFechaAltaTarea;
		private System.Windows.Forms.Label lbObservacionesTarea;
		private System.Windows.Forms.Label lbDescripcionTarea;
		private System.Windows.Forms.Label lbNombreTarea;
		private System.Windows.Forms.Label lbReferenciaTarea;
		private System.Windows.Forms.Label lbIdTarea;
		private System.Windows.Forms.TextBox tbObservacionesTarea;
		private System.Windows.Forms.TextBox tbDescripcionTarea;
		private System.Windows.Forms.TextBox tbReferenciaTarea;
		private System.Windows.Forms.TextBox tbNombreTarea;
		private System.Windows.Forms.TextBox tbIdTarea;
		
		private System.Windows.Forms.Label lbEstimacionTarea;
		private System.Windows.Forms.TextBox tbEstimacionHorasTarea;

		/// <summary>
		/// The only connection object; the select commands of both adapters point at it, so setting
		/// its ConnectionString in either load method affects both.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnectionTareas;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterTareas;
		private DataSetTareas dataSetTareas;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleTareas;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnReferencia;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnNombre;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnAlta;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnEstado;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnEstimado;

		private System.Windows.Forms.Button buttonCronometrar;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterTiempos;
		private DataSetTiempos dataSetTiempos;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleIdTiempo;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnFecha;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnTiempo;
		/// <summary>
		/// Takes one positional Integer parameter, the task id; cargarDataSetTiempos replaces its
		/// text but keeps this parameter.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommandTiempos;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnMinutos;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnRefProyecto;
		/// <summary>
		/// Its designer SQL is replaced at run time by cargarDataSetTareas before each Fill.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Windows.Forms.Button buttonReload;
		private System.Windows.Forms.GroupBox groupBoxTiempos;
		private System.Windows.Forms.TextBox tbRestante;
		private System.Windows.Forms.TextBox tbConsumido;
		private System.Windows.Forms.Label labelRestante;
		private System.Windows.Forms.Label labelConsumido;
		private System.Windows.Forms.Label labelModulo;

		/// <summary>
		/// Variable del diseñador requerida.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// True between "Modificar tarea" and save or cancel; it switches the meaning of
        /// buttonEditar and buttonEliminar.
        /// </summary>
        private bool modoEdicion = false;
        
        /// <summary>
        /// Tiny label with the control colour as text colour, bound to TAREA.pIdProyecto; it
        /// supplies the project id when saving or adjusting a task.
        /// </summary>
        private Label pIdProyecto;
        private System.Windows.Forms.NotifyIcon notifyIconCancelar;
        private System.Windows.Forms.NotifyIcon notifyIconModificar;
        private System.Windows.Forms.NotifyIcon notifyIconGuardar;
        private System.Windows.Forms.NotifyIcon notifyIconEliminar;
        private ComboBox cbFiltro;
        private Button buttonBuscar;
        private ContextMenu contextMenuBuscar;
        private MenuItem menuItemReferencia;
        private MenuItem menuItemNombre;
        private PictureBox pictureBoxCrono;
        /// <summary>
        /// Row to restore after a reload or search; kept within the rows that exist after each
        /// reload.
        /// </summary>
        private int nFilaActualTarea = 0;
        /// <summary>
        /// Task state used in the WHERE clause: "abierta", "finalizada" or empty for all tasks.
        /// </summary>
        private string strFiltro = "";


		/// <summary>
		/// Builds the controls, forces list-only combos, and sets the initial filter before the
		/// first load.
		/// </summary>
		public FormTareas()
		{
			InitializeComponent();
            LogError.escribirLinea("Iniciando módulo de control de tareas");

            cbEstado.DropDownStyle = ComboBoxStyle.DropDownList;
            cbEstadoTarea.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFiltro.DropDownStyle = ComboBoxStyle.DropDownList;

            // Selects the list item at index 1, whose handler sets strFiltro to "abierta" and
            // reloads; the call below loads again with whatever filter is set.
            cbFiltro.Text = "Abiertas";

            cargarDataSetTareas(dataSetTareas);
		}

		/// <summary>
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormTareas));
            this.panelLista = new System.Windows.Forms.Panel();
            this.dataGridTareas = new System.Windows.Forms.DataGrid();
            this.dataSetTareas = new ELVARIO.DataSetTareas();
            this.dataGridTableStyleTareas = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumnRefProyecto = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumnReferencia = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumnNombre = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumnAlta = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumnEstimado = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumnEstado = new System.Windows.Forms.DataGridTextBoxColumn();
            this.panelAcciones = new System.Windows.Forms.Panel();
            this.buttonBuscar = new System.Windows.Forms.Button();
            this.contextMenuBuscar = new System.Windows.Forms.ContextMenu();
            this.menuItemReferencia = new System.Windows.Forms.MenuItem();
            this.menuItemNombre = new System.Windows.Forms.MenuItem();
            this.cbFiltro = new System.Windows.Forms.ComboBox();
            this.labelModulo = new System.Windows.Forms.Label();
            this.buttonCronometrar = new System.Windows.Forms.Button();
            this.pictureBoxTarea = new System.Windows.Forms.PictureBox();
            this.tabControlTareas = new System.Windows.Forms.TabControl();
            this.tabPageTarea = new System.Windows.Forms.TabPage();
            this.panelOperaciones = new System.Windows.Forms.Panel();
            this.buttonEliminar = new System.Windows.Forms.Button();
            this.buttonEditar = new System.Windows.Forms.Button();
            this.panelDetalle = new System.Windows.Forms.Panel();
            this.pIdProyecto = new System.Windows.Forms.Label();
            this.tbEstimacionHorasTarea = new System.Windows.Forms.TextBox();
            this.lbEstimacionTarea = new System.Windows.Forms.Label();
            this.cbEstadoTarea = new System.Windows.Forms.ComboBox();
            this.lbEstadoTarea = new System.Windows.Forms.Label();
            this.lbAltaTarea = new System.Windows.Forms.Label();
            this.dtpFechaAltaTarea = new System.Windows.Forms.DateTimePicker();
            this.lbObservacionesTarea = new System.Windows.Forms.Label();
            this.lbDescripcionTarea = new System.Windows.Forms.Label();
            this.lbNombreTarea = new System.Windows.Forms.Label();
            this.lbReferenciaTarea = new System.Windows.Forms.Label();
            this.lbIdTarea = new System.Windows.Forms.Label();
            this.tbObservacionesTarea = new System.Windows.Forms.TextBox();
            this.tbDescripcionTarea = new System.Windows.Forms.TextBox();
            this.tbReferenciaTarea = new System.Windows.Forms.TextBox();
            this.tbNombreTarea = new System.Windows.Forms.TextBox();
            this.tbIdTarea = new System.Windows.Forms.TextBox();
            this.tabPageTiempos = new System.Windows.Forms.TabPage();
            this.groupBoxTiempos = new System.Windows.Forms.GroupBox();
            this.tbRestante = new System.Windows.Forms.TextBox();
            this.tbConsumido = new System.Windows.Forms.TextBox();
            this.labelRestante = new System.Windows.Forms.Label();
            this.labelConsumido = new System.Windows.Forms.Label();
            this.panelTiempos = new System.Windows.Forms.Panel();
            this.dataGridTiempos = new System.Windows.Forms.DataGrid();
            this.dataSetTiempos = new ELVARIO.DataSetTiempos();
            this.dataGridTableStyleIdTiempo = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumnFecha = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumnTiempo = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumnMinutos = new System.Windows.Forms.DataGridTextBoxColumn();
            this.panelAjustar = new System.Windows.Forms.Panel();
            this.buttonReload = new System.Windows.Forms.Button();
            this.buttonAjustar = new System.Windows.Forms.Button();
            this.tabPageProyecto = new System.Windows.Forms.TabPage();
            this.cbEstado = new System.Windows.Forms.ComboBox();
            this.lbEstado = new System.Windows.Forms.Label();
            this.lbFechaAlta = new System.Windows.Forms.Label();
            this.dtpFechaAlta = new System.Windows.Forms.DateTimePicker();
            this.lbObservaciones = new System.Windows.Forms.Label();
            this.lbDescripcion = new System.Windows.Forms.Label();
            this.lbNombre = new System.Windows.Forms.Label();
            this.lbReferencia = new System.Windows.Forms.Label();
            this.lbIdProyecto = new System.Windows.Forms.Label();
            this.tbObservaciones = new System.Windows.Forms.TextBox();
            this.tbDescripcion = new System.Windows.Forms.TextBox();
            this.tbReferencia = new System.Windows.Forms.TextBox();
            this.tbNombre = new System.Windows.Forms.TextBox();
            this.tbIdProyecto = new System.Windows.Forms.TextBox();
            this.errorProviderTarea = new System.Windows.Forms.ErrorProvider();
            this.oleDbDataAdapterTareas = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbConnectionTareas = new System.Data.OleDb.OleDbConnection();
            this.oleDbDataAdapterTiempos = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbCommandTiempos = new System.Data.OleDb.OleDbCommand();
            this.notifyIconCancelar = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIconModificar = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIconGuardar = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIconEliminar = new System.Windows.Forms.NotifyIcon(this.components);
            this.pictureBoxCrono = new System.Windows.Forms.PictureBox();
            this.panelLista.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTareas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetTareas)).BeginInit();
            this.panelAcciones.SuspendLayout();
            this.tabControlTareas.SuspendLayout();
            this.tabPageTarea.SuspendLayout();
            this.panelOperaciones.SuspendLayout();
            this.panelDetalle.SuspendLayout();
            this.tabPageTiempos.SuspendLayout();
            this.groupBoxTiempos.SuspendLayout();
            this.panelTiempos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTiempos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetTiempos)).BeginInit();
            this.panelAjustar.SuspendLayout();
            this.tabPageProyecto.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLista
            // 
            this.panelLista.Controls.Add(this.dataGridTareas);
            this.panelLista.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLista.Location = new System.Drawing.Point(0, 0);
            this.panelLista.Name = "panelLista";
            this.panelLista.Size = new System.Drawing.Size(592, 120);
            this.panelLista.TabIndex = 0;
            // 
            // dataGridTareas
            // 
            this.dataGridTareas.AllowNavigation = false;
            this.dataGridTareas.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.dataGridTareas.CaptionVisible = false;
            this.dataGridTareas.DataMember = "TAREA";
            this.dataGridTareas.DataSource = this.dataSetTareas;
            this.dataGridTareas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridTareas.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTareas.Location = new System.Drawing.Point(0, 0);
            this.dataGridTareas.Name = "dataGridTareas";
            this.dataGridTareas.ReadOnly = true;
            this.dataGridTareas.RowHeaderWidth = 20;
            this.dataGridTareas.Size = new System.Drawing.Size(592, 120);
            this.dataGridTareas.TabIndex = 0;
            this.dataGridTareas.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                                        this.dataGridTableStyleTareas});
            this.dataGridTareas.CurrentCellChanged += new System.EventHandler(this.dataGridTareas_CurrentCellChanged);
            // 
            // dataSetTareas
            // 
            this.dataSetTareas.DataSetName = "DataSetTareas";
            this.dataSetTareas.Locale = new System.Globalization.CultureInfo("es-ES");
            // 
            // dataGridTableStyleTareas
            // 
            this.dataGridTableStyleTareas.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.dataGridTableStyleTareas.DataGrid = this.dataGridTareas;
            this.dataGridTableStyleTareas.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                                                        this.dataGridTextBoxColumnRefProyecto,
                                                                                                                        this.dataGridTextBoxColumnReferencia,
                                                                                                                        this.dataGridTextBoxColumnNombre,
                                                                                                                        this.dataGridTextBoxColumnAlta,
                                                                                                                        this.dataGridTextBoxColumnEstimado,
                                                                                                                        this.dataGridTextBoxColumnEstado});
            this.dataGridTableStyleTareas.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyleTareas.MappingName = "TAREA";
            this.dataGridTableStyleTareas.ReadOnly = true;
            this.dataGridTableStyleTareas.RowHeaderWidth = 20;
            // 
            // dataGridTextBoxColumnRefProyecto
            // 
            this.dataGridTextBoxColumnRefProyecto.Format = "";
            this.dataGridTextBoxColumnRefProyecto.FormatInfo = null;
            this.dataGridTextBoxColumnRefProyecto.HeaderText = "Ref.Proyecto";
            this.dataGridTextBoxColumnRefProyecto.MappingName = "pReferencia";
            this.dataGridTextBoxColumnRefProyecto.NullText = "?";
            this.dataGridTextBoxColumnRefProyecto.ReadOnly = true;
            this.dataGridTextBoxColumnRefProyecto.Width = 110;
            // 
            // dataGridTextBoxColumnReferencia
            // 
            this.dataGridTextBoxColumnReferencia.Format = "";
            this.dataGridTextBoxColumnReferencia.FormatInfo = null;
            this.dataGridTextBoxColumnReferencia.HeaderText = "Ref.Tarea";
            this.dataGridTextBoxColumnReferencia.MappingName = "referencia";
            this.dataGridTextBoxColumnReferencia.NullText = "?";
            this.dataGridTextBoxColumnReferencia.ReadOnly = true;
            this.dataGridTextBoxColumnReferencia.Width = 110;
            // 
            // dataGridTextBoxColumnNombre
            // 
            this.dataGridTextBoxColumnNombre.Format = "";
            this.dataGridTextBoxColumnNombre.FormatInfo = null;
            this.dataGridTextBoxColumnNombre.HeaderText = "Nombre tarea";
            this.dataGridTextBoxColumnNombre.MappingName = "nombre";
            this.dataGridTextBoxColumnNombre.NullText = "?";
            this.dataGridTextBoxColumnNombre.ReadOnly = true;
            this.dataGridTextBoxColumnNombre.Width = 150;
            // 
            // dataGridTextBoxColumnAlta
            // 
            this.dataGridTextBoxColumnAlta.Format = "dd/MM/yyyy";
            this.dataGridTextBoxColumnAlta.FormatInfo = null;
            this.dataGridTextBoxColumnAlta.HeaderText = "Fecha alta";
            this.dataGridTextBoxColumnAlta.MappingName = "fechaAlta";
            this.dataGridTextBoxColumnAlta.NullText = "?";
            this.dataGridTextBoxColumnAlta.ReadOnly = true;
            this.dataGridTextBoxColumnAlta.Width = 72;
            // 
            // dataGridTextBoxColumnEstimado
            // 
            this.dataGridTextBoxColumnEstimado.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumnEstimado.Format = "";
            this.dataGridTextBoxColumnEstimado.FormatInfo = null;
            this.dataGridTextBoxColumnEstimado.HeaderText = "Est.horas";
            this.dataGridTextBoxColumnEstimado.MappingName = "estimacionHoras";
            this.dataGridTextBoxColumnEstimado.NullText = "?";
            this.dataGridTextBoxColumnEstimado.ReadOnly = true;
            this.dataGridTextBoxColumnEstimado.Width = 60;
            // 
            // dataGridTextBoxColumnEstado
            // 
            this.dataGridTextBoxColumnEstado.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumnEstado.Format = "";
            this.dataGridTextBoxColumnEstado.FormatInfo = null;
            this.dataGridTextBoxColumnEstado.HeaderText = "Estado";
            this.dataGridTextBoxColumnEstado.MappingName = "estado";
            this.dataGridTextBoxColumnEstado.NullText = "?";
            this.dataGridTextBoxColumnEstado.ReadOnly = true;
            this.dataGridTextBoxColumnEstado.Width = 60;
            // 
            // panelAcciones
            // 
            this.panelAcciones.Controls.Add(this.pictureBoxCrono);
            this.panelAcciones.Controls.Add(this.buttonBuscar);
            this.panelAcciones.Controls.Add(this.cbFiltro);
            this.panelAcciones.Controls.Add(this.labelModulo);
            this.panelAcciones.Controls.Add(this.buttonCronometrar);
            this.panelAcciones.Controls.Add(this.pictureBoxTarea);
            this.panelAcciones.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelAcciones.Location = new System.Drawing.Point(464, 120);
            this.panelAcciones.Name = "panelAcciones";
            this.panelAcciones.Size = new System.Drawing.Size(128, 283);
            this.panelAcciones.TabIndex = 2;
            // 
            // buttonBuscar
            // 
            this.buttonBuscar.ContextMenu = this.contextMenuBuscar;
            this.buttonBuscar.Image = ((System.Drawing.Image)(resources.GetObject("buttonBuscar.Image")));
            this.buttonBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonBuscar.Location = new System.Drawing.Point(8, 80);
            this.buttonBuscar.Name = "buttonBuscar";
            this.buttonBuscar.Size = new System.Drawing.Size(112, 23);
            this.buttonBuscar.TabIndex = 11;
            this.buttonBuscar.Text = "&Buscar";
            this.buttonBuscar.Click += new System.EventHandler(this.buttonBuscar_Click);
            // 
            // contextMenuBuscar
            // 
            this.contextMenuBuscar.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                               this.menuItemReferencia,
                                                                                               this.menuItemNombre});
            // 
            // menuItemReferencia
            // 
            this.menuItemReferencia.Index = 0;
            this.menuItemReferencia.Text = "Por referencia";
            this.menuItemReferencia.Click += new System.EventHandler(this.menuItemReferencia_Click);
            // 
            // menuItemNombre
            // 
            this.menuItemNombre.Index = 1;
            this.menuItemNombre.Text = "Por nombre";
            this.menuItemNombre.Click += new System.EventHandler(this.menuItemNombre_Click);
            // 
            // cbFiltro
            // 
            this.cbFiltro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFiltro.Items.AddRange(new object[] {
                                                          "Todas",
                                                          "Abiertas",
                                                          "Finalizadas"});
            this.cbFiltro.Location = new System.Drawing.Point(8, 48);
            this.cbFiltro.Name = "cbFiltro";
            this.cbFiltro.Size = new System.Drawing.Size(112, 21);
            this.cbFiltro.TabIndex = 10;
            this.cbFiltro.SelectedIndexChanged += new System.EventHandler(this.cbFiltro_SelectedIndexChanged);
            // 
            // labelModulo
            // 
            this.labelModulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelModulo.Location = new System.Drawing.Point(52, 18);
            this.labelModulo.Name = "labelModulo";
            this.labelModulo.Size = new System.Drawing.Size(56, 16);
            this.labelModulo.TabIndex = 9;
            this.labelModulo.Text = "Tareas";
            // 
            // buttonCronometrar
            // 
            this.buttonCronometrar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(64)));
            this.buttonCronometrar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonCronometrar.Location = new System.Drawing.Point(8, 240);
            this.buttonCronometrar.Name = "buttonCronometrar";
            this.buttonCronometrar.Size = new System.Drawing.Size(112, 32);
            this.buttonCronometrar.TabIndex = 8;
            this.buttonCronometrar.Text = "Activar cronómetro para esta tarea";
            this.buttonCronometrar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonCronometrar.Click += new System.EventHandler(this.buttonCronometrar_Click);
            // 
            // pictureBoxTarea
            // 
            this.pictureBoxTarea.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTarea.Image")));
            this.pictureBoxTarea.Location = new System.Drawing.Point(20, 8);
            this.pictureBoxTarea.Name = "pictureBoxTarea";
            this.pictureBoxTarea.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxTarea.TabIndex = 3;
            this.pictureBoxTarea.TabStop = false;
            // 
            // tabControlTareas
            // 
            this.tabControlTareas.Controls.Add(this.tabPageTarea);
            this.tabControlTareas.Controls.Add(this.tabPageTiempos);
            this.tabControlTareas.Controls.Add(this.tabPageProyecto);
            this.tabControlTareas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlTareas.Location = new System.Drawing.Point(0, 120);
            this.tabControlTareas.Name = "tabControlTareas";
            this.tabControlTareas.SelectedIndex = 0;
            this.tabControlTareas.Size = new System.Drawing.Size(464, 283);
            this.tabControlTareas.TabIndex = 3;
            // 
            // tabPageTarea
            // 
            this.tabPageTarea.Controls.Add(this.panelOperaciones);
            this.tabPageTarea.Controls.Add(this.panelDetalle);
            this.tabPageTarea.Location = new System.Drawing.Point(4, 22);
            this.tabPageTarea.Name = "tabPageTarea";
            this.tabPageTarea.Size = new System.Drawing.Size(456, 257);
            this.tabPageTarea.TabIndex = 0;
            this.tabPageTarea.Text = "Tarea";
            // 
            // panelOperaciones
            // 
            this.panelOperaciones.Controls.Add(this.buttonEliminar);
            this.panelOperaciones.Controls.Add(this.buttonEditar);
            this.panelOperaciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOperaciones.Location = new System.Drawing.Point(0, 216);
            this.panelOperaciones.Name = "panelOperaciones";
            this.panelOperaciones.Size = new System.Drawing.Size(456, 41);
            this.panelOperaciones.TabIndex = 1;
            // 
            // buttonEliminar
            // 
            this.buttonEliminar.Image = ((System.Drawing.Image)(resources.GetObject("buttonEliminar.Image")));
            this.buttonEliminar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEliminar.Location = new System.Drawing.Point(228, 9);
            this.buttonEliminar.Name = "buttonEliminar";
            this.buttonEliminar.Size = new System.Drawing.Size(180, 23);
            this.buttonEliminar.TabIndex = 7;
            this.buttonEliminar.Text = "&Eliminar tarea";
            this.buttonEliminar.Click += new System.EventHandler(this.buttonEliminar_Click);
            // 
            // buttonEditar
            // 
            this.buttonEditar.Image = ((System.Drawing.Image)(resources.GetObject("buttonEditar.Image")));
            this.buttonEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEditar.Location = new System.Drawing.Point(48, 9);
            this.buttonEditar.Name = "buttonEditar";
            this.buttonEditar.Size = new System.Drawing.Size(180, 23);
            this.buttonEditar.TabIndex = 6;
            this.buttonEditar.Text = "&Modificar tarea";
            this.buttonEditar.Click += new System.EventHandler(this.buttonEditar_Click);
            // 
            // panelDetalle
            // 
            this.panelDetalle.Controls.Add(this.pIdProyecto);
            this.panelDetalle.Controls.Add(this.tbEstimacionHorasTarea);
            this.panelDetalle.Controls.Add(this.lbEstimacionTarea);
            this.panelDetalle.Controls.Add(this.cbEstadoTarea);
            this.panelDetalle.Controls.Add(this.lbEstadoTarea);
            this.panelDetalle.Controls.Add(this.lbAltaTarea);
            this.panelDetalle.Controls.Add(this.dtpFechaAltaTarea);
            this.panelDetalle.Controls.Add(this.lbObservacionesTarea);
            this.panelDetalle.Controls.Add(this.lbDescripcionTarea);
            this.panelDetalle.Controls.Add(this.lbNombreTarea);
            this.panelDetalle.Controls.Add(this.lbReferenciaTarea);
            this.panelDetalle.Controls.Add(this.lbIdTarea);
            this.panelDetalle.Controls.Add(this.tbObservacionesTarea);
            this.panelDetalle.Controls.Add(this.tbDescripcionTarea);
            this.panelDetalle.Controls.Add(this.tbReferenciaTarea);
            this.panelDetalle.Controls.Add(this.tbNombreTarea);
            this.panelDetalle.Controls.Add(this.tbIdTarea);
            this.panelDetalle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDetalle.Location = new System.Drawing.Point(0, 0);
            this.panelDetalle.Name = "panelDetalle";
            this.panelDetalle.Size = new System.Drawing.Size(456, 216);
            this.panelDetalle.TabIndex = 0;
            // 
            // pIdProyecto
            // 
            this.pIdProyecto.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pIdProyecto"));
            this.pIdProyecto.ForeColor = System.Drawing.SystemColors.Control;
            this.pIdProyecto.Location = new System.Drawing.Point(440, 8);
            this.pIdProyecto.Name = "pIdProyecto";
            this.pIdProyecto.Size = new System.Drawing.Size(8, 8);
            this.pIdProyecto.TabIndex = 45;
            // 
            // tbEstimacionHorasTarea
            // 
            this.tbEstimacionHorasTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.estimacionHoras"));
            this.tbEstimacionHorasTarea.Location = new System.Drawing.Point(336, 184);
            this.tbEstimacionHorasTarea.MaxLength = 5;
            this.tbEstimacionHorasTarea.Name = "tbEstimacionHorasTarea";
            this.tbEstimacionHorasTarea.ReadOnly = true;
            this.tbEstimacionHorasTarea.TabIndex = 7;
            this.tbEstimacionHorasTarea.Text = "";
            // 
            // lbEstimacionTarea
            // 
            this.lbEstimacionTarea.Location = new System.Drawing.Point(336, 168);
            this.lbEstimacionTarea.Name = "lbEstimacionTarea";
            this.lbEstimacionTarea.Size = new System.Drawing.Size(100, 16);
            this.lbEstimacionTarea.TabIndex = 44;
            this.lbEstimacionTarea.Text = "Estimación horas *";
            // 
            // cbEstadoTarea
            // 
            this.cbEstadoTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.estado"));
            this.cbEstadoTarea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEstadoTarea.Enabled = false;
            this.cbEstadoTarea.Items.AddRange(new object[] {
                                                               "abierta",
                                                               "finalizada"});
            this.cbEstadoTarea.Location = new System.Drawing.Point(336, 144);
            this.cbEstadoTarea.Name = "cbEstadoTarea";
            this.cbEstadoTarea.Size = new System.Drawing.Size(100, 21);
            this.cbEstadoTarea.TabIndex = 6;
            // 
            // lbEstadoTarea
            // 
            this.lbEstadoTarea.Location = new System.Drawing.Point(336, 128);
            this.lbEstadoTarea.Name = "lbEstadoTarea";
            this.lbEstadoTarea.Size = new System.Drawing.Size(100, 16);
            this.lbEstadoTarea.TabIndex = 42;
            this.lbEstadoTarea.Text = "Estado *";
            // 
            // lbAltaTarea
            // 
            this.lbAltaTarea.Location = new System.Drawing.Point(336, 88);
            this.lbAltaTarea.Name = "lbAltaTarea";
            this.lbAltaTarea.Size = new System.Drawing.Size(88, 16);
            this.lbAltaTarea.TabIndex = 41;
            this.lbAltaTarea.Text = "Fecha de alta *";
            // 
            // dtpFechaAltaTarea
            // 
            this.dtpFechaAltaTarea.CustomFormat = "dd/MM/yyyy";
            this.dtpFechaAltaTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.fechaAlta"));
            this.dtpFechaAltaTarea.Enabled = false;
            this.dtpFechaAltaTarea.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFechaAltaTarea.Location = new System.Drawing.Point(336, 104);
            this.dtpFechaAltaTarea.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpFechaAltaTarea.Name = "dtpFechaAltaTarea";
            this.dtpFechaAltaTarea.Size = new System.Drawing.Size(100, 20);
            this.dtpFechaAltaTarea.TabIndex = 5;
            // 
            // lbObservacionesTarea
            // 
            this.lbObservacionesTarea.Location = new System.Drawing.Point(8, 88);
            this.lbObservacionesTarea.Name = "lbObservacionesTarea";
            this.lbObservacionesTarea.Size = new System.Drawing.Size(96, 16);
            this.lbObservacionesTarea.TabIndex = 39;
            this.lbObservacionesTarea.Text = "Observaciones";
            // 
            // lbDescripcionTarea
            // 
            this.lbDescripcionTarea.Location = new System.Drawing.Point(8, 48);
            this.lbDescripcionTarea.Name = "lbDescripcionTarea";
            this.lbDescripcionTarea.Size = new System.Drawing.Size(88, 16);
            this.lbDescripcionTarea.TabIndex = 38;
            this.lbDescripcionTarea.Text = "Descripción";
            // 
            // lbNombreTarea
            // 
            this.lbNombreTarea.Location = new System.Drawing.Point(184, 8);
            this.lbNombreTarea.Name = "lbNombreTarea";
            this.lbNombreTarea.Size = new System.Drawing.Size(72, 16);
            this.lbNombreTarea.TabIndex = 37;
            this.lbNombreTarea.Text = "Nombre *";
            // 
            // lbReferenciaTarea
            // 
            this.lbReferenciaTarea.Location = new System.Drawing.Point(96, 8);
            this.lbReferenciaTarea.Name = "lbReferenciaTarea";
            this.lbReferenciaTarea.Size = new System.Drawing.Size(72, 16);
            this.lbReferenciaTarea.TabIndex = 36;
            this.lbReferenciaTarea.Text = "Referencia *";
            // 
            // lbIdTarea
            // 
            this.lbIdTarea.Location = new System.Drawing.Point(8, 8);
            this.lbIdTarea.Name = "lbIdTarea";
            this.lbIdTarea.Size = new System.Drawing.Size(72, 16);
            this.lbIdTarea.TabIndex = 35;
            this.lbIdTarea.Text = "Id.Tarea *";
            // 
            // tbObservacionesTarea
            // 
            this.tbObservacionesTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.observaciones"));
            this.tbObservacionesTarea.Location = new System.Drawing.Point(8, 104);
            this.tbObservacionesTarea.MaxLength = 255;
            this.tbObservacionesTarea.Multiline = true;
            this.tbObservacionesTarea.Name = "tbObservacionesTarea";
            this.tbObservacionesTarea.ReadOnly = true;
            this.tbObservacionesTarea.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbObservacionesTarea.Size = new System.Drawing.Size(312, 100);
            this.tbObservacionesTarea.TabIndex = 4;
            this.tbObservacionesTarea.Text = "";
            // 
            // tbDescripcionTarea
            // 
            this.tbDescripcionTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.descripcion"));
            this.tbDescripcionTarea.Location = new System.Drawing.Point(8, 64);
            this.tbDescripcionTarea.MaxLength = 255;
            this.tbDescripcionTarea.Name = "tbDescripcionTarea";
            this.tbDescripcionTarea.ReadOnly = true;
            this.tbDescripcionTarea.Size = new System.Drawing.Size(428, 20);
            this.tbDescripcionTarea.TabIndex = 3;
            this.tbDescripcionTarea.Text = "";
            // 
            // tbReferenciaTarea
            // 
            this.tbReferenciaTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.referencia"));
            this.tbReferenciaTarea.Location = new System.Drawing.Point(96, 24);
            this.tbReferenciaTarea.MaxLength = 20;
            this.tbReferenciaTarea.Name = "tbReferenciaTarea";
            this.tbReferenciaTarea.ReadOnly = true;
            this.tbReferenciaTarea.Size = new System.Drawing.Size(72, 20);
            this.tbReferenciaTarea.TabIndex = 1;
            this.tbReferenciaTarea.Text = "";
            // 
            // tbNombreTarea
            // 
            this.tbNombreTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.nombre"));
            this.tbNombreTarea.Location = new System.Drawing.Point(184, 24);
            this.tbNombreTarea.MaxLength = 80;
            this.tbNombreTarea.Name = "tbNombreTarea";
            this.tbNombreTarea.ReadOnly = true;
            this.tbNombreTarea.Size = new System.Drawing.Size(252, 20);
            this.tbNombreTarea.TabIndex = 2;
            this.tbNombreTarea.Text = "";
            // 
            // tbIdTarea
            // 
            this.tbIdTarea.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.idTarea"));
            this.tbIdTarea.Location = new System.Drawing.Point(8, 24);
            this.tbIdTarea.MaxLength = 8;
            this.tbIdTarea.Name = "tbIdTarea";
            this.tbIdTarea.ReadOnly = true;
            this.tbIdTarea.Size = new System.Drawing.Size(72, 20);
            this.tbIdTarea.TabIndex = 0;
            this.tbIdTarea.Text = "";
            // 
            // tabPageTiempos
            // 
            this.tabPageTiempos.Controls.Add(this.groupBoxTiempos);
            this.tabPageTiempos.Controls.Add(this.panelTiempos);
            this.tabPageTiempos.Controls.Add(this.panelAjustar);
            this.tabPageTiempos.Location = new System.Drawing.Point(4, 22);
            this.tabPageTiempos.Name = "tabPageTiempos";
            this.tabPageTiempos.Size = new System.Drawing.Size(456, 257);
            this.tabPageTiempos.TabIndex = 2;
            this.tabPageTiempos.Text = "Tiempos";
            this.tabPageTiempos.Enter += new System.EventHandler(this.tabPageTiempos_Enter);
            // 
            // groupBoxTiempos
            // 
            this.groupBoxTiempos.Controls.Add(this.tbRestante);
            this.groupBoxTiempos.Controls.Add(this.tbConsumido);
            this.groupBoxTiempos.Controls.Add(this.labelRestante);
            this.groupBoxTiempos.Controls.Add(this.labelConsumido);
            this.groupBoxTiempos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTiempos.Location = new System.Drawing.Point(0, 152);
            this.groupBoxTiempos.Name = "groupBoxTiempos";
            this.groupBoxTiempos.Size = new System.Drawing.Size(456, 57);
            this.groupBoxTiempos.TabIndex = 2;
            this.groupBoxTiempos.TabStop = false;
            this.groupBoxTiempos.Text = "Tiempos tarea";
            // 
            // tbRestante
            // 
            this.tbRestante.Location = new System.Drawing.Point(320, 22);
            this.tbRestante.Name = "tbRestante";
            this.tbRestante.ReadOnly = true;
            this.tbRestante.Size = new System.Drawing.Size(112, 20);
            this.tbRestante.TabIndex = 3;
            this.tbRestante.Text = "";
            // 
            // tbConsumido
            // 
            this.tbConsumido.Location = new System.Drawing.Point(80, 22);
            this.tbConsumido.Name = "tbConsumido";
            this.tbConsumido.ReadOnly = true;
            this.tbConsumido.Size = new System.Drawing.Size(112, 20);
            this.tbConsumido.TabIndex = 2;
            this.tbConsumido.Text = "";
            // 
            // labelRestante
            // 
            this.labelRestante.Location = new System.Drawing.Point(216, 24);
            this.labelRestante.Name = "labelRestante";
            this.labelRestante.Size = new System.Drawing.Size(104, 16);
            this.labelRestante.TabIndex = 1;
            this.labelRestante.Text = "Restante estimado:";
            // 
            // labelConsumido
            // 
            this.labelConsumido.Location = new System.Drawing.Point(8, 24);
            this.labelConsumido.Name = "labelConsumido";
            this.labelConsumido.Size = new System.Drawing.Size(72, 16);
            this.labelConsumido.TabIndex = 0;
            this.labelConsumido.Text = "Consumido:";
            // 
            // panelTiempos
            // 
            this.panelTiempos.Controls.Add(this.dataGridTiempos);
            this.panelTiempos.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTiempos.Location = new System.Drawing.Point(0, 0);
            this.panelTiempos.Name = "panelTiempos";
            this.panelTiempos.Size = new System.Drawing.Size(456, 152);
            this.panelTiempos.TabIndex = 0;
            // 
            // dataGridTiempos
            // 
            this.dataGridTiempos.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.dataGridTiempos.CaptionBackColor = System.Drawing.Color.Navy;
            this.dataGridTiempos.CaptionText = "Tiempos registrados para la tarea";
            this.dataGridTiempos.DataMember = "TIEMPO";
            this.dataGridTiempos.DataSource = this.dataSetTiempos;
            this.dataGridTiempos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridTiempos.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTiempos.Location = new System.Drawing.Point(0, 0);
            this.dataGridTiempos.Name = "dataGridTiempos";
            this.dataGridTiempos.ReadOnly = true;
            this.dataGridTiempos.RowHeaderWidth = 20;
            this.dataGridTiempos.Size = new System.Drawing.Size(456, 152);
            this.dataGridTiempos.TabIndex = 0;
            this.dataGridTiempos.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                                        this.dataGridTableStyleIdTiempo});
            // 
            // dataSetTiempos
            // 
            this.dataSetTiempos.DataSetName = "DataSetTiempos";
            this.dataSetTiempos.Locale = new System.Globalization.CultureInfo("es-ES");
            // 
            // dataGridTableStyleIdTiempo
            // 
            this.dataGridTableStyleIdTiempo.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.dataGridTableStyleIdTiempo.DataGrid = this.dataGridTiempos;
            this.dataGridTableStyleIdTiempo.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                                                         this.dataGridTextBoxColumnFecha,
                                                                                                                         this.dataGridTextBoxColumnTiempo,
                                                                                                                         this.dataGridTextBoxColumnMinutos});
            this.dataGridTableStyleIdTiempo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyleIdTiempo.MappingName = "TIEMPO";
            this.dataGridTableStyleIdTiempo.ReadOnly = true;
            this.dataGridTableStyleIdTiempo.RowHeaderWidth = 20;
            // 
            // dataGridTextBoxColumnFecha
            // 
            this.dataGridTextBoxColumnFecha.Format = "dd/MM/yyyy";
            this.dataGridTextBoxColumnFecha.FormatInfo = null;
            this.dataGridTextBoxColumnFecha.HeaderText = "Fecha";
            this.dataGridTextBoxColumnFecha.MappingName = "fecha";
            this.dataGridTextBoxColumnFecha.NullText = "?";
            this.dataGridTextBoxColumnFecha.ReadOnly = true;
            this.dataGridTextBoxColumnFecha.Width = 75;
            // 
            // dataGridTextBoxColumnTiempo
            // 
            this.dataGridTextBoxColumnTiempo.Format = "";
            this.dataGridTextBoxColumnTiempo.FormatInfo = null;
            this.dataGridTextBoxColumnTiempo.HeaderText = "Tiempo";
            this.dataGridTextBoxColumnTiempo.MappingName = "strTiempo";
            this.dataGridTextBoxColumnTiempo.NullText = "?";
            this.dataGridTextBoxColumnTiempo.ReadOnly = true;
            this.dataGridTextBoxColumnTiempo.Width = 180;
            // 
            // dataGridTextBoxColumnMinutos
            // 
            this.dataGridTextBoxColumnMinutos.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumnMinutos.Format = "";
            this.dataGridTextBoxColumnMinutos.FormatInfo = null;
            this.dataGridTextBoxColumnMinutos.HeaderText = "(registrado en minutos)";
            this.dataGridTextBoxColumnMinutos.MappingName = "minutos";
            this.dataGridTextBoxColumnMinutos.NullText = "0";
            this.dataGridTextBoxColumnMinutos.ReadOnly = true;
            this.dataGridTextBoxColumnMinutos.Width = 150;
            // 
            // panelAjustar
            // 
            this.panelAjustar.Controls.Add(this.buttonReload);
            this.panelAjustar.Controls.Add(this.buttonAjustar);
            this.panelAjustar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelAjustar.Location = new System.Drawing.Point(0, 209);
            this.panelAjustar.Name = "panelAjustar";
            this.panelAjustar.Size = new System.Drawing.Size(456, 48);
            this.panelAjustar.TabIndex = 1;
            // 
            // buttonReload
            // 
            this.buttonReload.Image = ((System.Drawing.Image)(resources.GetObject("buttonReload.Image")));
            this.buttonReload.Location = new System.Drawing.Point(8, 8);
            this.buttonReload.Name = "buttonReload";
            this.buttonReload.Size = new System.Drawing.Size(38, 35);
            this.buttonReload.TabIndex = 2;
            this.buttonReload.Click += new System.EventHandler(this.buttonReload_Click);
            // 
            // buttonAjustar
            // 
            this.buttonAjustar.Location = new System.Drawing.Point(100, 13);
            this.buttonAjustar.Name = "buttonAjustar";
            this.buttonAjustar.Size = new System.Drawing.Size(256, 23);
            this.buttonAjustar.TabIndex = 0;
            this.buttonAjustar.Text = "&Ajustar tiempo imputado a fecha seleccionada";
            this.buttonAjustar.Click += new System.EventHandler(this.buttonAjustar_Click);
            // 
            // tabPageProyecto
            // 
            this.tabPageProyecto.Controls.Add(this.cbEstado);
            this.tabPageProyecto.Controls.Add(this.lbEstado);
            this.tabPageProyecto.Controls.Add(this.lbFechaAlta);
            this.tabPageProyecto.Controls.Add(this.dtpFechaAlta);
            this.tabPageProyecto.Controls.Add(this.lbObservaciones);
            this.tabPageProyecto.Controls.Add(this.lbDescripcion);
            this.tabPageProyecto.Controls.Add(this.lbNombre);
            this.tabPageProyecto.Controls.Add(this.lbReferencia);
            this.tabPageProyecto.Controls.Add(this.lbIdProyecto);
            this.tabPageProyecto.Controls.Add(this.tbObservaciones);
            this.tabPageProyecto.Controls.Add(this.tbDescripcion);
            this.tabPageProyecto.Controls.Add(this.tbReferencia);
            this.tabPageProyecto.Controls.Add(this.tbNombre);
            this.tabPageProyecto.Controls.Add(this.tbIdProyecto);
            this.tabPageProyecto.Location = new System.Drawing.Point(4, 22);
            this.tabPageProyecto.Name = "tabPageProyecto";
            this.tabPageProyecto.Size = new System.Drawing.Size(456, 257);
            this.tabPageProyecto.TabIndex = 1;
            this.tabPageProyecto.Text = "Proyecto";
            this.tabPageProyecto.Visible = false;
            // 
            // cbEstado
            // 
            this.cbEstado.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pEstado"));
            this.cbEstado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEstado.Enabled = false;
            this.cbEstado.Items.AddRange(new object[] {
                                                          "abierto",
                                                          "finalizado"});
            this.cbEstado.Location = new System.Drawing.Point(336, 144);
            this.cbEstado.Name = "cbEstado";
            this.cbEstado.Size = new System.Drawing.Size(104, 21);
            this.cbEstado.TabIndex = 29;
            // 
            // lbEstado
            // 
            this.lbEstado.Location = new System.Drawing.Point(336, 128);
            this.lbEstado.Name = "lbEstado";
            this.lbEstado.Size = new System.Drawing.Size(100, 16);
            this.lbEstado.TabIndex = 28;
            this.lbEstado.Text = "Estado";
            // 
            // lbFechaAlta
            // 
            this.lbFechaAlta.Location = new System.Drawing.Point(336, 88);
            this.lbFechaAlta.Name = "lbFechaAlta";
            this.lbFechaAlta.Size = new System.Drawing.Size(88, 16);
            this.lbFechaAlta.TabIndex = 27;
            this.lbFechaAlta.Text = "Fecha de alta";
            // 
            // dtpFechaAlta
            // 
            this.dtpFechaAlta.CustomFormat = "dd/MM/yyyy";
            this.dtpFechaAlta.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pFechaAlta"));
            this.dtpFechaAlta.Enabled = false;
            this.dtpFechaAlta.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFechaAlta.Location = new System.Drawing.Point(336, 104);
            this.dtpFechaAlta.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpFechaAlta.Name = "dtpFechaAlta";
            this.dtpFechaAlta.Size = new System.Drawing.Size(104, 20);
            this.dtpFechaAlta.TabIndex = 26;
            // 
            // lbObservaciones
            // 
            this.lbObservaciones.Location = new System.Drawing.Point(8, 88);
            this.lbObservaciones.Name = "lbObservaciones";
            this.lbObservaciones.Size = new System.Drawing.Size(96, 16);
            this.lbObservaciones.TabIndex = 25;
            this.lbObservaciones.Text = "Observaciones";
            // 
            // lbDescripcion
            // 
            this.lbDescripcion.Location = new System.Drawing.Point(8, 48);
            this.lbDescripcion.Name = "lbDescripcion";
            this.lbDescripcion.Size = new System.Drawing.Size(88, 16);
            this.lbDescripcion.TabIndex = 24;
            this.lbDescripcion.Text = "Descripción";
            // 
            // lbNombre
            // 
            this.lbNombre.Location = new System.Drawing.Point(184, 8);
            this.lbNombre.Name = "lbNombre";
            this.lbNombre.Size = new System.Drawing.Size(72, 16);
            this.lbNombre.TabIndex = 23;
            this.lbNombre.Text = "Nombre";
            // 
            // lbReferencia
            // 
            this.lbReferencia.Location = new System.Drawing.Point(96, 8);
            this.lbReferencia.Name = "lbReferencia";
            this.lbReferencia.Size = new System.Drawing.Size(72, 16);
            this.lbReferencia.TabIndex = 22;
            this.lbReferencia.Text = "Referencia";
            // 
            // lbIdProyecto
            // 
            this.lbIdProyecto.Location = new System.Drawing.Point(8, 8);
            this.lbIdProyecto.Name = "lbIdProyecto";
            this.lbIdProyecto.Size = new System.Drawing.Size(72, 16);
            this.lbIdProyecto.TabIndex = 21;
            this.lbIdProyecto.Text = "Id.Proyecto";
            // 
            // tbObservaciones
            // 
            this.tbObservaciones.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pObservaciones"));
            this.tbObservaciones.Location = new System.Drawing.Point(8, 104);
            this.tbObservaciones.Multiline = true;
            this.tbObservaciones.Name = "tbObservaciones";
            this.tbObservaciones.ReadOnly = true;
            this.tbObservaciones.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbObservaciones.Size = new System.Drawing.Size(312, 64);
            this.tbObservaciones.TabIndex = 20;
            this.tbObservaciones.Text = "";
            // 
            // tbDescripcion
            // 
            this.tbDescripcion.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pDescripcion"));
            this.tbDescripcion.Location = new System.Drawing.Point(8, 64);
            this.tbDescripcion.Name = "tbDescripcion";
            this.tbDescripcion.ReadOnly = true;
            this.tbDescripcion.Size = new System.Drawing.Size(432, 20);
            this.tbDescripcion.TabIndex = 19;
            this.tbDescripcion.Text = "";
            // 
            // tbReferencia
            // 
            this.tbReferencia.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pReferencia"));
            this.tbReferencia.Location = new System.Drawing.Point(96, 24);
            this.tbReferencia.MaxLength = 20;
            this.tbReferencia.Name = "tbReferencia";
            this.tbReferencia.ReadOnly = true;
            this.tbReferencia.Size = new System.Drawing.Size(72, 20);
            this.tbReferencia.TabIndex = 18;
            this.tbReferencia.Text = "";
            // 
            // tbNombre
            // 
            this.tbNombre.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pNombre"));
            this.tbNombre.Location = new System.Drawing.Point(184, 24);
            this.tbNombre.Name = "tbNombre";
            this.tbNombre.ReadOnly = true;
            this.tbNombre.Size = new System.Drawing.Size(256, 20);
            this.tbNombre.TabIndex = 17;
            this.tbNombre.Text = "";
            // 
            // tbIdProyecto
            // 
            this.tbIdProyecto.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetTareas, "TAREA.pIdProyecto"));
            this.tbIdProyecto.Location = new System.Drawing.Point(8, 24);
            this.tbIdProyecto.Name = "tbIdProyecto";
            this.tbIdProyecto.ReadOnly = true;
            this.tbIdProyecto.Size = new System.Drawing.Size(72, 20);
            this.tbIdProyecto.TabIndex = 16;
            this.tbIdProyecto.Text = "";
            // 
            // errorProviderTarea
            // 
            this.errorProviderTarea.ContainerControl = this;
            // 
            // oleDbDataAdapterTareas
            // 
            this.oleDbDataAdapterTareas.SelectCommand = this.oleDbSelectCommand1;
            this.oleDbDataAdapterTareas.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                                                                                                             new System.Data.Common.DataTableMapping("Table", "TAREA", new System.Data.Common.DataColumnMapping[] {
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("descripcion", "descripcion"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("estado", "estado"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("estimacionHoras", "estimacionHoras"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("fechaAlta", "fechaAlta"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("idProyecto", "idProyecto"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("idTarea", "idTarea"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("nombre", "nombre"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("observaciones", "observaciones"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("referencia", "referencia"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("pReferencia", "pReferencia"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("pIdProyecto", "pIdProyecto"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("pNombre", "pNombre"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("pDescripcion", "pDescripcion"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("pObservaciones", "pObservaciones"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("pFechaAlta", "pFechaAlta"),
                                                                                                                                                                                                      new System.Data.Common.DataColumnMapping("pEstado", "pEstado")})});
            this.oleDbSelectCommand1.CommandText = @"SELECT T.descripcion, T.estado, T.estimacionHoras, T.fechaAlta, T.idProyecto, T.idTarea, T.nombre, T.observaciones, T.referencia, P.referencia AS pReferencia, P.idProyecto AS pIdProyecto, P.descripcion AS pDescripcion, P.estado AS pEstado, P.fechaAlta AS pFechaAlta, P.nombre AS pNombre, P.observaciones AS pObservaciones FROM (TAREA T INNER JOIN PROYECTO P ON T.idProyecto = P.idProyecto) ORDER BY P.referencia DESC, T.idTarea DESC";
            this.oleDbSelectCommand1.Connection = this.oleDbConnectionTareas;
            // 
            // oleDbConnectionTareas
            // 
            this.oleDbConnectionTareas.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Lo" +
                "cking Mode=1;Data Source=\"C:\\home\\desarrollo\\proyectos\\ELVARIO\\data\\elvario.mdb\";Jet" +
                " OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System databas" +
                "e=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Mode=Sha" +
                "re Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=F" +
                "alse;Jet OLEDB:Don\'t Copy Locale on Compact=False;Jet OLEDB:Compact Without Repli" +
                "ca Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
            // 
            // oleDbDataAdapterTiempos
            // 
            this.oleDbDataAdapterTiempos.SelectCommand = this.oleDbCommandTiempos;
            this.oleDbDataAdapterTiempos.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                                                                                                              new System.Data.Common.DataTableMapping("Table", "TIEMPO", new System.Data.Common.DataColumnMapping[] {
                                                                                                                                                                                                        new System.Data.Common.DataColumnMapping("fecha", "fecha"),
                                                                                                                                                                                                        new System.Data.Common.DataColumnMapping("idTarea", "idTarea"),
                                                                                                                                                                                                        new System.Data.Common.DataColumnMapping("idTiempo", "idTiempo"),
                                                                                                                                                                                                        new System.Data.Common.DataColumnMapping("minutos", "minutos"),
                                                                                                                                                                                                        new System.Data.Common.DataColumnMapping("strTiempo", "strTiempo")})});
            this.oleDbCommandTiempos.CommandText = @"SELECT TIEMPO.fecha, TIEMPO.idTarea, TIEMPO.idTiempo, TIEMPO.minutos, TIEMPO.minutos AS strTiempo, TAREA.estimacionHoras FROM (TAREA INNER JOIN TIEMPO ON TAREA.idTarea = TIEMPO.idTarea) WHERE (TIEMPO.idTarea = ?) ORDER BY TIEMPO.fecha DESC";
            this.oleDbCommandTiempos.Connection = this.oleDbConnectionTareas;
            this.oleDbCommandTiempos.Parameters.Add(new System.Data.OleDb.OleDbParameter("idTareaSeleccionada", System.Data.OleDb.OleDbType.Integer, 0, "idTarea"));
            // 
            // notifyIconCancelar
            // 
            this.notifyIconCancelar.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconCancelar.Icon")));
            this.notifyIconCancelar.Text = "";
            // 
            // notifyIconModificar
            // 
            this.notifyIconModificar.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconModificar.Icon")));
            this.notifyIconModificar.Text = "";
            // 
            // notifyIconGuardar
            // 
            this.notifyIconGuardar.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconGuardar.Icon")));
            this.notifyIconGuardar.Text = "";
            // 
            // notifyIconEliminar
            // 
            this.notifyIconEliminar.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconEliminar.Icon")));
            this.notifyIconEliminar.Text = "";
            // 
            // pictureBoxCrono
            // 
            this.pictureBoxCrono.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCrono.Image")));
            this.pictureBoxCrono.Location = new System.Drawing.Point(32, 168);
            this.pictureBoxCrono.Name = "pictureBoxCrono";
            this.pictureBoxCrono.Size = new System.Drawing.Size(64, 66);
            this.pictureBoxCrono.TabIndex = 12;
            this.pictureBoxCrono.TabStop = false;
            // 
            // FormTareas
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 403);
            this.Controls.Add(this.tabControlTareas);
            this.Controls.Add(this.panelAcciones);
            this.Controls.Add(this.panelLista);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTareas";
            this.Text = "Control de tareas";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormTareas_Load);
            this.Closed += new System.EventHandler(this.FormTareas_Closed);
            this.Enter += new System.EventHandler(this.FormTareas_Enter);
            this.panelLista.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTareas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetTareas)).EndInit();
            this.panelAcciones.ResumeLayout(false);
            this.tabControlTareas.ResumeLayout(false);
            this.tabPageTarea.ResumeLayout(false);
            this.panelOperaciones.ResumeLayout(false);
            this.panelDetalle.ResumeLayout(false);
            this.tabPageTiempos.ResumeLayout(false);
            this.groupBoxTiempos.ResumeLayout(false);
            this.panelTiempos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTiempos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetTiempos)).EndInit();
            this.panelAjustar.ResumeLayout(false);
            this.tabPageProyecto.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Counts open instances in Global; FormTareas_Closed takes the count back down, so each
        /// Load must be paired with one Closed.
        /// </summary>
        private void FormTareas_Load(object sender, System.EventArgs e) {
            Global.nInstanciasFormTareas++;

            // Limpieza de los cuadros de texto
            errorProviderTarea.SetError(tbIdTarea, "");
            errorProviderTarea.SetError(tbReferenciaTarea, "");
            errorProviderTarea.SetError(tbNombreTarea, "");
            errorProviderTarea.SetError(tbDescripcionTarea, "");
            errorProviderTarea.SetError(tbObservacionesTarea, "");
            errorProviderTarea.SetError(tbEstimacionHorasTarea, "");
            errorProviderTarea.SetError(dtpFechaAltaTarea, "");
            errorProviderTarea.SetError(cbEstadoTarea, "");

        } //FormTareas_Load

        /// <summary>
        /// Reloads the task list every time the form gets focus, so changes made elsewhere show up
        /// while the selected row is kept.
        /// </summary>
        private void FormTareas_Enter(object sender, System.EventArgs e) {
            cargarTareasYPosicionarGrid();
        } //FormTareas_Enter
        
        private void FormTareas_Closed(object sender, System.EventArgs e) {
            Global.nInstanciasFormTareas--;
        } //FormTareas_Closed

        private void tabPageTiempos_Enter(object sender, System.EventArgs e) {
        } //tabPageTiempos_Enter

        /// <summary>
        /// Moving to another cell loads that row's times, and the row is then selected again so the
        /// whole row stays highlighted.
        /// </summary>
        private void dataGridTareas_CurrentCellChanged(object sender, System.EventArgs e) {

            actualizarDatagridTiempos();
            dataGridTareas.Select(dataGridTareas.CurrentRowIndex);

        } //dataGridTareas_CurrentCellChanged

        /// <summary>
        /// Maps the filter list to task states: index 1 is open, 2 is finished, and index 0
        /// ("Todas") or no selection gives no filter. The list is reloaded, focus goes to the grid
        /// and the times are recomputed for whatever row is now current.
        /// </summary>
        private void cbFiltro_SelectedIndexChanged(object sender, System.EventArgs e) {
            switch (cbFiltro.SelectedIndex) {
              case 1: strFiltro = "abierta";
                      break;
              case 2: strFiltro = "finalizada";
                      break;
              default: strFiltro = "";
                       break;
            }
            cargarDataSetTareas(dataSetTareas);
            dataGridTareas.Focus();
            actualizarDatagridTiempos();
        } //cbFiltro_SelectedIndexChanged
        
        /// <summary>
        /// Rereads the times of the current task, for example after the stopwatch has added
        /// minutes.
        /// </summary>
        private void buttonReload_Click(object sender, System.EventArgs e) {

            actualizarDatagridTiempos();

        } //buttonReload_Click

		#region Métodos con acceso a base de datos
		/// <summary>
		/// Returns 1 when the TAREA table was filled and 0 when Fill threw; failures are only
		/// written to the log.
		/// </summary>
		private int cargarDataSetTareas(DataSetTareas ds) {

			// Takes the connection string from Global instead of the designer value.
			oleDbDataAdapterTareas.SelectCommand.Connection.ConnectionString=Global.STRCONEXIONDB;

			// Uses an inner join written in the WHERE clause and adds a state condition only when
			// a filter is set; for example, "abierta" appends " AND T.estado=" followed by
			// LibString.sqlString("abierta"). Order is newest project reference first, then
			// highest task id.
			oleDbDataAdapterTareas.SelectCommand.CommandText=
                "SELECT T.idTarea, T.referencia, T.nombre, T.descripcion, T.observaciones, T.estimacionHoras,"+
                "      T.fechaAlta, T.estado, T.idProyecto, P.idProyecto AS pIdProyecto, P.referencia AS pReferencia,"+
                "      P.descripcion AS pDescripcion, P.estado AS pEstado, P.fechaAlta AS pFechaAlta, P.nombre AS pNombre,"+
                "      P.observaciones AS pObservaciones "+
                " FROM TAREA T, PROYECTO P "+
                " WHERE T.idProyecto=P.idProyecto "+(strFiltro!=""?" AND T.estado="+LibString.sqlString(strFiltro):"")+
                " ORDER BY P.referencia DESC, T.idTarea DESC";

			// The grid is detached while the table is cleared and refilled; the finally block
			// binds it again even when Fill throws, so the grid always ends bound, possibly to an
			// empty table.
			LibGeneral.desligarDataGrid(dataGridTareas);
			ds.Clear();
			try {
                oleDbDataAdapterTareas.Fill(ds);
			}
			catch (Exception) {

                LogError.escribirLinea("Error obteniendo datos de TAREA para DataSet");

                return 0;
			}
			finally {
                LibGeneral.enlazarDataGrid(dataGridTareas, ds, "TAREA");
			}
			return 1;
		} //cargarDataSetTareas

        /// <summary>
        /// Same pattern as cargarDataSetTareas for the TIEMPO rows of the current task: returns 1
        /// on success and 0 after logging a failure.
        /// </summary>
        private int cargarDataSetTiempos(DataSetTiempos ds) {

            oleDbDataAdapterTiempos.SelectCommand.Connection.ConnectionString=Global.STRCONEXIONDB;

            // Builds strTiempo in SQL from whole hours (integer division by 60) and leftover
            // minutes (mod 60); for example, 135 minutes gives 2 hours and 15 minutes.
            oleDbDataAdapterTiempos.SelectCommand.CommandText=
                "SELECT idTiempo, fecha, minutos, idTarea, str(minutos\\60) & 'h ' & str(minutos mod 60) & 'm' AS strTiempo" +
                " FROM TIEMPO WHERE idTarea=? ORDER BY fecha DESC";
            // The id comes from tbIdTarea, which is bound to the current task row.
            oleDbDataAdapterTiempos.SelectCommand.Parameters[0].Value=tbIdTarea.Text;

            LibGeneral.desligarDataGrid(dataGridTiempos);
            ds.Clear();
            try {
                oleDbDataAdapterTiempos.Fill(ds);

                // Adjusting needs a selected time row, so the button is only enabled when the task
                // has times.
                buttonAjustar.Enabled = (ds.TIEMPO.Count>0);
            }
            catch (Exception) {

                LogError.escribirLinea("Error obteniendo datos de TIEMPO para DataSet");

                return 0;
            }
            finally {
                LibGeneral.enlazarDataGrid(dataGridTiempos, ds, "TIEMPO");
            }

            return 1;
        } //cargarDataSetTiempos

        #endregion


        /// <summary>
        /// Starts the stopwatch in the MDI parent for the current task. The label passed on is
        /// "reference-name". Nothing happens when no task is selected, and the times are reloaded
        /// afterwards.
        /// </summary>
        private void buttonCronometrar_Click(object sender, System.EventArgs e) {
            string strDescripcion;

            strDescripcion=tbReferenciaTarea.Text.Trim() + "-" + tbNombreTarea.Text.Trim();

            if (tbIdTarea.Text.Trim()!="") {

                Global.FORMULARIOMDI.activarCronometro(int.Parse(tbIdTarea.Text.Trim()),strDescripcion);

                actualizarDatagridTiempos();
            }
        } //buttonCronometrar_Click

        /// <summary>
        /// Reloads the tasks and puts the cursor back on the row that was current before. Example:
        /// if row 7 was current and the reload returns 5 rows, 7 &gt; 4, so row 0 is chosen.
        /// </summary>
        private void cargarTareasYPosicionarGrid() {

            int nRegistrosDespues = 0;
            // Read before the reload, since cargarDataSetTareas detaches and rebinds the grid.
            int nFilaAnterior = dataGridTareas.CurrentRowIndex;

            cargarDataSetTareas(dataSetTareas);

            nRegistrosDespues = dataSetTareas.TAREA.Count;

            // If the list shrank and the old row no longer exists, selection goes back to the
            // first row. CurrentRowIndex may be -1 when the grid was empty, so it goes back to
            // the first row too.
            nFilaActualTarea = (nFilaAnterior > nRegistrosDespues-1 || nFilaAnterior < 0 ? 0 : nFilaAnterior);

            if (nRegistrosDespues>0) {
                try {
                    dataGridTareas.CurrentRowIndex = (nFilaActualTarea < 0 ? 0 : nFilaActualTarea);

                    // Row 0 and the old row, where it still exists, are unselected so only the
                    // restored row stays highlighted after the reload.
                    dataGridTareas.UnSelect(0);
                    dataGridTareas.UnSelect(nFilaActualTarea);

                    dataGridTareas.Select(nFilaActualTarea);

                    // An empty id means no row is bound, so there are no times to load.
                    if (!tbIdTarea.Text.Trim().Equals(""))
                        actualizarDatagridTiempos();

                    dataGridTareas.Focus();
                }
                catch (Exception) {

                    // Positioning failures are only logged; the list stays loaded.
                    LogError.escribirLinea("Error posicionando en grid tareas (id.fila:"+nFilaAnterior.ToString().Trim()+")");
                }
            }
        } //cargarTareasYPosicionarGrid

        /// <summary>
        /// Public, so other code can refresh this form's times. It runs only when a task is
        /// selected. It reloads the times, sums the minutes column (column 2) of every time row,
        /// and shows the total and the remaining time against the estimate in hours.
        /// </summary>
        public void actualizarDatagridTiempos() {
            int nMinutosEstimados=0;
            int nMinutosConsumidos=0;
            int nRegs;

            if (tbIdTarea.Text.Trim()!="") {

                cargarDataSetTiempos(dataSetTiempos);
                dataGridTareas.Select(dataGridTareas.CurrentRowIndex);

                if (dataGridTiempos.CanFocus) dataGridTiempos.Focus();
                dataGridTareas.Focus();

                nRegs=dataSetTiempos.TIEMPO.Count;

                // Reads the grid cells, not the data table, so the value is the text of the
                // "minutos" column as shown.
                for (int i=0;i<nRegs;i++)
                    nMinutosConsumidos+=int.Parse(dataGridTiempos[i,2].ToString().Trim());

                tbConsumido.Text = LibString.strHhMm(nMinutosConsumidos);

                // Example: an estimate of 10 hours is 600 minutes; with 450 consumed, 150 remain.
                // If the estimate is empty, the remaining value stays 0.
                if (tbEstimacionHorasTarea.Text.Trim()!="")
                    nMinutosEstimados=60*int.Parse(tbEstimacionHorasTarea.Text.Trim())-nMinutosConsumidos;

                // Red means over the estimate: with 700 of 600 minutes consumed, -100 shows as "-"
                // and 1h 40m.
                if (nMinutosEstimados<0) {
                    tbRestante.Text="-"+LibString.strHhMm(-nMinutosEstimados);
                    tbRestante.BackColor=Color.Red;
                }
                else if (nMinutosEstimados<(nMinutosEstimados+nMinutosConsumidos)/2) {
                    tbRestante.Text=LibString.strHhMm(nMinutosEstimados);
                    tbRestante.BackColor=Color.Yellow;
                }
                else {
                    tbRestante.Text=LibString.strHhMm(nMinutosEstimados);
                    tbRestante.BackColor=Color.GreenYellow;
                }
            }
        } //actualizarDatagridTiempos

        /// <summary>
        /// Works as "Cancelar" in edit mode: it undoes the fields only when something changed, then
        /// leaves edit mode. Otherwise it deletes the task and its times. Deletion is refused while
        /// the stopwatch runs on that task and needs a dialog result of 1 to go ahead.
        /// </summary>
        private void buttonEliminar_Click(object sender, System.EventArgs e) {

            if (tbIdTarea.Text.Trim()!="")
                if (modoEdicion) {
                    if (tareaModificada()) restaurarFormTarea();
                    setModoEdicion(false);

                }
                else {
                    if (Global.FORMULARIOMDI.cronometrandoTarea(int.Parse(tbIdTarea.Text.Trim())))
                        LibGeneral.dialogoAviso(this,"No se puede eliminar la tarea que está siendo cronometrada en este momento.","Atención");

                    else {
                        String strMensaje = "Tarea #" + tbIdTarea.Text.Trim() + "\r\n" + 
                                            " (Ref." + tbReferenciaTarea.Text.Trim() + ").\r\n" +
                                            "¿Eliminar esta tarea y todos sus tiempos registrados?";
                        int nResultado;

                        nResultado = LibGeneral.dialogoMensajeSiNo(this,strMensaje,"Eliminar tarea","&Sí","&No");

                        if (nResultado==1) {
                            Tarea.dbEliminarConTiempos(int.Parse(tbIdTarea.Text.Trim()));
                            // The list is reloaded without restoring the previous row position.
                            cargarDataSetTareas(dataSetTareas);
                            dataGridTareas.Focus();
                        }
                    }
                }
        } //buttonEliminar_Click

		#region Búsqueda en tabla de Tareas

        /// <summary>
        /// Moves the grid to the next row whose column nColumna starts with strBusqueda, ignoring
        /// case. The search starts below the current row and wraps around to the top. Example: with
        /// 5 rows and row 3 current, rows 4 and then 0 to 2 are tested. If row 4, the last, is
        /// current, the scan starts at 0. Without a match the current row does not change.
        /// </summary>
        public void posicionarBusquedaDataGrid(String strBusqueda, int nColumna) {
            bool bEncontrada=false;
            int nCtaFilas;
            int nRegistrosActuales;
            int nFilaActual;
            int nFilaAnterior;

            nFilaActual = dataGridTareas.CurrentRowIndex;
            nRegistrosActuales = dataSetTareas.TAREA.Count;
            nFilaAnterior = nFilaActual;

            // When the current row is the last one, the first pass starts at row 0 and covers all
            // rows.
            nCtaFilas = (nFilaActual+1<nRegistrosActuales?
                         nFilaActual+1 : 0);

            while ((nCtaFilas<nRegistrosActuales) && (!bEncontrada)) {
                if (!(bEncontrada=dataGridTareas[nCtaFilas,nColumna].ToString().ToLower().StartsWith(strBusqueda.ToLower())))
                    nCtaFilas++;
            }

            if (!bEncontrada) {
                nCtaFilas=0;
                while ((nCtaFilas<nFilaActual) && (!bEncontrada)) {
                    if (!(bEncontrada=dataGridTareas[nCtaFilas,nColumna].ToString().ToLower().StartsWith(strBusqueda.ToLower())))
                        nCtaFilas++;
                }
            }

            if (bEncontrada) {
                dataGridTareas.CurrentRowIndex = nCtaFilas;
                // nFilaActualTarea also records the row found, so a later reload comes back to it.
                if (nFilaActualTarea!=dataGridTareas.CurrentRowIndex)
                    nFilaActualTarea = dataGridTareas.CurrentRowIndex;
            }

            // Only the row that was current when the search started is unselected before the new
            // one is highlighted.
            dataGridTareas.UnSelect(nFilaAnterior);
            dataGridTareas.Select(nFilaActualTarea);

            dataGridTareas.Focus();

        } //posicionarBusquedaDataGrid

        /// <summary>
        /// The menu lets the user choose a search by reference or by name, and is only offered when
        /// there are rows to search.
        /// </summary>
        private void buttonBuscar_Click(object sender, System.EventArgs e) {
            if (dataSetTareas.TAREA.Count>0)
                contextMenuBuscar.Show(buttonBuscar,new Point(0,0));

            else
                LibGeneral.dialogoAviso(this,"No hay tareas sobre las que buscar","Buscar");
        } //buttonBuscar_Click

        /// <summary>
        /// Search loop by reference (grid column 1). Every non-empty term moves to the next match
        /// and shows the dialog again. The loop ends when the dialog returns an empty string, and
        /// that empty value is what stays in strBusquedaReferencia.
        /// </summary>
        private void menuItemReferencia_Click(object sender, System.EventArgs e) {
            FormBuscarString frmStr = new FormBuscarString();

            frmStr.setStringBusqueda(strBusquedaReferencia);
            frmStr.setTituloDialogo("Buscar tarea por referencia");
            frmStr.StartPosition = FormStartPosition.CenterParent;
            frmStr.ShowDialog(this);

            while ((strBusquedaReferencia = frmStr.getStringBusqueda())!="") {
                posicionarBusquedaDataGrid(strBusquedaReferencia,1);
                frmStr.ShowDialog(this);
            }

            frmStr.Dispose();

        } //menuItemReferencia_Click

        /// <summary>
        /// Same loop as the reference search, on the task name (grid column 2), remembered in
        /// strBusquedaNombre.
        /// </summary>
        private void menuItemNombre_Click(object sender, System.EventArgs e) {
            FormBuscarString frmStr = new FormBuscarString();

            frmStr.setStringBusqueda(strBusquedaNombre);
            frmStr.setTituloDialogo("Buscar tarea por nombre");
            frmStr.StartPosition = FormStartPosition.CenterParent;
            frmStr.ShowDialog(this);

            while ((strBusquedaNombre = frmStr.getStringBusqueda())!="") {
                posicionarBusquedaDataGrid(strBusquedaNombre,2);
                frmStr.ShowDialog(this);
            }

            frmStr.Dispose();
        } //menuItemNombre_Click
		#endregion

		#region Actualizar y modificar tarea

		/// <summary>
		/// Editable fields follow the mode. The grid, filter and search are disabled while editing,
		/// so the current row, which the edit is working on, cannot change. The two buttons swap
		/// their labels to save and cancel.
		/// </summary>
		private void setModoEdicion(bool activar) {

			modoEdicion=activar;

			tbReferenciaTarea.ReadOnly=tbNombreTarea.ReadOnly=tbDescripcionTarea.ReadOnly=tbObservacionesTarea.ReadOnly=tbEstimacionHorasTarea.ReadOnly=!activar;
			dtpFechaAltaTarea.Enabled=cbEstadoTarea.Enabled=activar;
			
			// Elementos modificables del panel de tareas
			dataGridTareas.Enabled=cbFiltro.Enabled=buttonBuscar.Enabled=!activar;

			buttonEditar.Text=(activar ? "&Guardar cambios" : "&Modificar tarea");
			buttonEliminar.Text=(activar ? "&Cancelar" : "&Eliminar tarea");

		} //setModoEdicion

		/// <summary>
		/// First click opens the bound row for editing and enables the fields. Second click
		/// validates the fields, copies them into a Tarea, and writes it. Only when the write
		/// succeeds does it leave edit mode and reload the list at the same row; otherwise the form
		/// stays in edit mode with the user's values.
		/// </summary>
		private void buttonEditar_Click(object sender, System.EventArgs e) {

			if (tbIdTarea.Text.Trim()!="")
				if (modoEdicion) {
					if (!erroresFormulario()) {
                        Tarea tarea = new Tarea();

						tarea.setIdTarea(Int32.Parse(tbIdTarea.Text.Trim()));
						tarea.setReferencia(tbReferenciaTarea.Text.Trim());
						tarea.setNombre(tbNombreTarea.Text.Trim());
						tarea.setDescripcion(tbDescripcionTarea.Text.Trim());
						tarea.setObservaciones(tbObservacionesTarea.Text.Trim());
						tarea.setEstimacionHoras(Int32.Parse(tbEstimacionHorasTarea.Text.Trim()));
						tarea.setFechaAlta(dtpFechaAltaTarea.Value);
						tarea.setEstado(cbEstadoTarea.Text.Trim());
						// The project id comes from the hidden bound label, as the task fields
						// don't include it.
						tarea.setIdProyecto(Int32.Parse(pIdProyecto.Text.Trim()));
						
						if (tarea.dbActualizarTarea(Int32.Parse(tbIdTarea.Text.Trim()))) {
							setModoEdicion(!modoEdicion);

							cargarTareasYPosicionarGrid();
						}
						else
							LibGeneral.dialogoAviso(this,"No se han podido actualizar los datos de esta tarea.","Error actualizando datos");
					}
				}
				else {
					tbReferenciaTarea.Focus();
					((DataRowView)BindingContext[dataSetTareas, "TAREA"].Current).BeginEdit();
					setModoEdicion(!modoEdicion);
				}
		} //buttonEditar_Click

		/// <summary>
		/// True when any editable text box has its Modified flag set. It is also true when
		/// dtpFechaAlta, as a short date, differs from grid column 3 (fecha alta), or when
		/// cbEstado's text differs from grid column 5 (estado), both read from the current row.
		/// </summary>
		private bool tareaModificada() {
			// Se obtiene la información de la fila seleccionada en el grid
			int indiceFilaActual = dataGridTareas.CurrentRowIndex;
			string strFechaAltaTarea = dataGridTareas[indiceFilaActual,3].ToString().Trim();
			string strEstadoTarea = dataGridTareas[indiceFilaActual,5].ToString().Trim();

			return tbReferenciaTarea.Modified||
				   tbNombreTarea.Modified||
				   tbDescripcionTarea.Modified||
				   tbObservacionesTarea.Modified||
				   tbEstimacionHorasTarea.Modified||
				   (!LibFechas.fechasIguales(dtpFechaAlta.Value.ToShortDateString().Trim(),strFechaAltaTarea))||
				   (!cbEstado.Text.Trim().Equals(strEstadoTarea));
		} //tareaModificada

		private void restaurarFormTarea() {
			// Se restauran todos los campos que se hubieran podido cambiar
			tbReferenciaTarea.Undo();
			tbNombreTarea.Undo();
			tbDescripcionTarea.Undo();
			tbObservacionesTarea.Undo();
			tbEstimacionHorasTarea.Undo();
			// The edit begun by "Modificar tarea" is cancelled, so the bound row and every control
			// bound to it, the date and state too, get back their values.
			BindingContext[dataSetTareas, "TAREA"].CancelCurrentEdit();

			// Clears the Modified flags so the next tareaModificada check starts from an
			// unmodified form.
			setNoModificadoFormTarea();

		} //restaurarFormTarea

		private void setNoModificadoFormTarea() {

			tbReferenciaTarea.Modified=tbNombreTarea.Modified=tbDescripcionTarea.Modified=
			tbObservacionesTarea.Modified=tbEstimacionHorasTarea.Modified=false;

		} //setNoModificadoFormTarea

		/// <summary>
		/// Clears all error marks and runs each validator, putting its message on the failing
		/// control. It returns true when any control is left with a non-empty error. The reference
		/// check also gets the task id. The state is only checked when it is not empty, and it must
		/// be one of the listed items.
		/// </summary>
		private bool erroresFormulario() {
			string sTexto="";
			string sEstadoTarea = cbEstadoTarea.Text.Trim();

			errorProviderTarea.SetError(tbReferenciaTarea,"");
			errorProviderTarea.SetError(tbNombreTarea,"");
			errorProviderTarea.SetError(tbDescripcionTarea,"");
			errorProviderTarea.SetError(tbObservacionesTarea,"");
			errorProviderTarea.SetError(tbEstimacionHorasTarea,"");
			errorProviderTarea.SetError(dtpFechaAltaTarea,"");
			errorProviderTarea.SetError(cbEstadoTarea,"");

			if (!Validador.testReferenciaTarea(ref sTexto,Int32.Parse(tbIdTarea.Text.Trim()),tbReferenciaTarea.Text.Trim(),false,true))
				errorProviderTarea.SetError(tbReferenciaTarea,sTexto);

			if (!Validador.testNombre(ref sTexto,this.tbNombreTarea.Text.Trim(),true,"tarea"))
				errorProviderTarea.SetError(tbNombreTarea,sTexto);

			if (!Validador.testDescripcion(ref sTexto,this.tbDescripcionTarea.Text.Trim(),false))
				errorProviderTarea.SetError(tbDescripcionTarea,sTexto);

			if (!Validador.testObservaciones(ref sTexto,this.tbObservacionesTarea.Text.Trim(),false))
				errorProviderTarea.SetError(tbObservacionesTarea,sTexto);

			if (!Validador.testValorNumericoA(ref sTexto,this.tbEstimacionHorasTarea.Text.Trim(),true,"estimación"))
				errorProviderTarea.SetError(tbEstimacionHorasTarea,sTexto);

			// Si ha seleccionado algo en el campo estado de la tarea, se comprueba el valor
			if (sEstadoTarea!="")
				if (!cbEstadoTarea.Items.Contains(sEstadoTarea))
					errorProviderTarea.SetError(cbEstadoTarea,"Se debe seleccionar una de las opciones listadas");

			return (!errorProviderTarea.GetError(tbReferenciaTarea).Trim().Equals("")||!errorProviderTarea.GetError(tbNombreTarea).Trim().Equals("")||
					!errorProviderTarea.GetError(tbDescripcionTarea).Trim().Equals("")||!errorProviderTarea.GetError(tbObservacionesTarea).Trim().Equals("")||
                    !errorProviderTarea.GetError(tbEstimacionHorasTarea).Trim().Equals("")||!errorProviderTarea.GetError(dtpFechaAltaTarea).Trim().Equals("")||
					!errorProviderTarea.GetError(cbEstadoTarea).Trim().Equals(""));
		} //erroresFormulario
		#endregion

        /// <summary>
        /// Opens the time adjustment dialog for the date of the selected time row. A task, its
        /// project and at least one time row are needed. It is refused when the stopwatch is
        /// running on this task and the selected date is today.
        /// </summary>
        private void buttonAjustar_Click(object sender, System.EventArgs e) {
            if (tbIdTarea.Text.Trim()!="" && (pIdProyecto.Text.Trim()!="") && dataSetTiempos.TIEMPO.Count>0) {
                // Column 0 is the time row's date and column 2 its minutes; the date is reduced to
                // a short date so it can be compared with today.
                string strFechaParcial = DateTime.Parse(dataGridTiempos[dataGridTiempos.CurrentRowIndex,0].ToString().Trim()).ToShortDateString().Trim();
                string strYaRegistrado = dataGridTiempos[dataGridTiempos.CurrentRowIndex,2].ToString().Trim();
                int nMinutosTarea = Int32.Parse(strYaRegistrado);
                int nMinutosTotalesDia = 0;
                FormEdicionTiempo frmAjuste;
                int nFilaSel;

                if (Global.FORMULARIOMDI.cronometrandoTarea(int.Parse(tbIdTarea.Text.Trim())))
                    if (DateTime.Today.ToShortDateString().Trim().Equals(strFechaParcial)) {

                        LibGeneral.dialogoAviso(this, "La tarea está siendo cronometrada ahora. Antes de ajustar su tiempo de hoy debe detenerse el cronómetro.", "Atención");
                        return;
                    }

                // The dialog also gets the minutes already booked on that day for all tasks; if
                // that lookup returns false, no dialog is shown.
                if (Tiempo.dbObtenerTiempoFecha(DateTime.Parse(strFechaParcial),ref nMinutosTotalesDia) ) {
                    frmAjuste = new FormEdicionTiempo();

                    frmAjuste.setIdProyecto(int.Parse(pIdProyecto.Text.Trim()));
                    frmAjuste.setIdTarea(int.Parse(tbIdTarea.Text.Trim()));
                    frmAjuste.setRefProyecto(dataGridTareas[dataGridTareas.CurrentRowIndex, 0].ToString().Trim());
                    frmAjuste.setReferencia(tbReferenciaTarea.Text.Trim());
                    frmAjuste.setFecha(DateTime.Parse(strFechaParcial));
                    frmAjuste.setNombre(dataGridTareas[dataGridTareas.CurrentRowIndex, 2].ToString().Trim());
                    frmAjuste.setNMinutosTareaDia(nMinutosTarea);
                    frmAjuste.setNMinutosTotalesDia(nMinutosTotalesDia);
                    frmAjuste.inicializarFormulario();
                    frmAjuste.StartPosition = FormStartPosition.CenterParent;

                    frmAjuste.ShowDialog(this);

                    // After a confirmed change, the times are reloaded and the same times row is
                    // selected and highlighted again.
                    if (!frmAjuste.cancelado) {
                        nFilaSel=dataGridTiempos.CurrentRowIndex;
                        actualizarDatagridTiempos();

                        dataGridTiempos.CurrentRowIndex=nFilaSel;
                        dataGridTiempos.UnSelect(0);
                        dataGridTiempos.Select(nFilaSel);

                        dataGridTiempos.Focus();
                    }
                    frmAjuste.Dispose();
                }
            }
            else
                LibGeneral.dialogoAviso(this,"No se ha seleccionado un registro de tiempo para esta tarea.","Tiempo no seleccionado");

        } //buttonAjustar_Click

	} //class FormTareas
} //namespace ELVARIO
