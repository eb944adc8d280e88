/*
 * Lists the PROYECTO table in a read-only grid, filtered by state. For the current row it shows
 * the bound detail fields and a second grid of that project's tasks, with the time consumed and
 * the time remaining. Data binding ties the detail controls to the current row of
 * dataSetProyectos, so tbIdProyecto holds the current project's id; the task load, time totals,
 * editing, deletion and new-task creation all read it there and check it is non-empty first. Each
 * list reload clears the dataset and refills it with a SELECT rebuilt from strFiltro, and
 * cargarProyectosYPosicionarGrid then restores the previous row and reloads the tasks. Edit mode
 * unlocks the detail fields and locks the grid and list actions, saves and deletes go through the
 * Proyecto class rather than the adapter, and searches jump to the next row whose reference or
 * name starts with the typed text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ELVARIO
{
	/// <summary>
	/// Módulo para la gestión de proyectos de la aplicación elvario
	/// </summary>
	public class FormProyectos : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelLista;
		private System.Windows.Forms.Panel panelAcciones;
		private System.Windows.Forms.TabControl tabControlProyectos;
		private System.Windows.Forms.TabPage tabPageProyecto;
		private System.Windows.Forms.TabPage tabPageTareas;
		private System.Windows.Forms.Button buttonNuevoProyecto;
		private System.Windows.Forms.Button buttonNuevaTarea;
		private System.Windows.Forms.Panel panelDetalle;
		private System.Windows.Forms.TextBox tbIdProyecto;
		private System.Windows.Forms.TextBox tbNombre;
		private System.Windows.Forms.TextBox tbReferencia;
		private System.Windows.Forms.TextBox tbDescripcion;
		private System.Windows.Forms.TextBox tbObservaciones;
		private System.Windows.Forms.Label lbIdProyecto;
		private System.Windows.Forms.Label lbReferencia;
		private System.Windows.Forms.Label lbNombre;
		private System.Windows.Forms.Label lbDescripcion;
		private System.Windows.Forms.Label lbObservaciones;
		private System.Windows.Forms.DateTimePicker dtpFechaAlta;
		private System.Windows.Forms.Label lbFechaAlta;
		private System.Windows.Forms.Label lbEstado;
		private System.Windows.Forms.ComboBox cbEstado;
		private System.Windows.Forms.Panel panelTareasProyecto;
		private System.Windows.Forms.DataGrid dataGridTareas;
		private System.Windows.Forms.GroupBox gbTiempos;
		private System.Windows.Forms.TextBox tbTiempoRestante;
		private System.Windows.Forms.Label lbTiempoRestante;
		private System.Windows.Forms.Label lbTiempoConsumido;
		private System.Windows.Forms.PictureBox pictureBoxProyecto;
		/// <summary>
		/// Set once in the constructor from the grid's starting row; the row-tracking code below
		/// uses nFilaActualProyecto instead.
		/// </summary>
		private int nFilaActualDataGridProyectos;
		private System.Windows.Forms.ErrorProvider errorProviderProyecto;
		private System.Windows.Forms.Panel panelOperaciones;
		private System.Windows.Forms.Button buttonEditar;
		private System.Windows.Forms.Button buttonEliminar;
		private System.Data.OleDb.OleDbConnection oleDbConnectionProyectos;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterTareasProyecto;
		private ELVARIO.DataSetTareasProyecto dataSetTareasProyecto;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleTareas;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnRefTarea;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnNombreTarea;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnMinutosTarea;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnTiempo;
		private System.Windows.Forms.TextBox tbTiempoConsumido;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnIdProyecto;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnReferencia;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnNombre;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnEstado;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnAlta;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Both flags are set to false in the constructor and are not read anywhere in this class.
		/// </summary>
		private bool proyectoActualizado;
		private bool proyectoBorrado;
		private System.Windows.Forms.DataGrid dataGridProyectos;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterProyectos;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommandProyectos;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommandProyectos;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommandProyectos;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommandProyectos;
		private DataSetProyectos dataSetProyectos;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleProyectos;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnaIdProyecto;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnaReferencia;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnaNombre;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnaEstado;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnaFechaAlta;
		private System.Windows.Forms.Label labelModulo;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnEstimadoHoras;
		private System.Windows.Forms.NotifyIcon notifyIconModificar;
		private System.Windows.Forms.NotifyIcon notifyIconGuardar;
		private System.Windows.Forms.NotifyIcon notifyIconEliminar;
		private System.Windows.Forms.NotifyIcon notifyIconCancelar;
		/// <summary>
		/// True between pressing "Modificar proyecto" and a successful save or a cancel; it decides
		/// whether buttonEditar saves and whether buttonEliminar cancels or deletes.
		/// </summary>
		private bool modoEdicion = false;
		private System.Windows.Forms.ComboBox cbFiltro;
		private System.Windows.Forms.Button buttonBuscar;
		private System.Windows.Forms.ContextMenu contextMenuBuscar;
		private System.Windows.Forms.MenuItem menuItemReferencia;
		private System.Windows.Forms.MenuItem menuItemNombre;
		/// <summary>
		/// Row of the project grid to reselect after a reload or search; kept within 0..Count-1 by
		/// cargarProyectosYPosicionarGrid.
		/// </summary>
		private int nFilaActualProyecto = 0;
		/// <summary>
		/// State value used in the WHERE clause of the project SELECT; empty means no filter. Only
		/// cbFiltro_SelectedIndexChanged sets it, to "abierto", "finalizado" or "".
		/// </summary>
		private string strFiltro = "";
		/// <summary>
		/// Static, so the last reference and name searched are shared by every instance of this
		/// form and are offered again the next time the search dialog opens.
		/// </summary>
		public static string strBusquedaReferencia = "";
		public static string strBusquedaNombre = "";


		/// <summary>
		/// Constructor de la clase
		/// </summary>
		public FormProyectos()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Logged before any database access, so the log shows the module started even if the
			// first load fails.
			LogError.escribirLinea("Iniciando módulo de control de proyectos");

			proyectoActualizado = proyectoBorrado = false;
			// Replaces the connection string set in InitializeComponent with the application-wide
			// one before the first Fill.
			oleDbConnectionProyectos.ConnectionString = Global.STRCONEXIONDB;
			// The first load runs with strFiltro still empty, so it brings all projects.
			cargarDataSetProyectos(dataSetProyectos); //carga del dataset datos de la tabla PROYECTO de la bd.

			cbEstado.DropDownStyle = ComboBoxStyle.DropDownList;
			cbFiltro.DropDownStyle = ComboBoxStyle.DropDownList;

			// On a DropDownList combo, setting Text selects the matching item, "Abiertos" at index
			// 1; the SelectedIndexChanged handler then sets strFiltro to "abierto" and reloads the
			// list with that filter.
			cbFiltro.Text = "Abiertos";
			dataGridProyectos.Focus();
			nFilaActualDataGridProyectos = dataGridProyectos.CurrentRowIndex; //fila inicial
		}

		/// <summary>
		/// Limpia los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only components registered in the container, such as the four NotifyIcons, are
			// disposed here; the base call disposes the child controls.
			if(disposing) if(components != null) components.Dispose();
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido de este método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormProyectos));
			this.panelLista = new System.Windows.Forms.Panel();
			this.dataGridProyectos = new System.Windows.Forms.DataGrid();
			this.dataSetProyectos = new ELVARIO.DataSetProyectos();
			this.dataGridTableStyleProyectos = new System.Windows.Forms.DataGridTableStyle();
			this.dgColumnaIdProyecto = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgColumnaReferencia = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgColumnaNombre = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgColumnaEstado = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgColumnaFechaAlta = new System.Windows.Forms.DataGridTextBoxColumn();
			this.panelAcciones = new System.Windows.Forms.Panel();
			this.cbFiltro = new System.Windows.Forms.ComboBox();
			this.labelModulo = new System.Windows.Forms.Label();
			this.pictureBoxProyecto = new System.Windows.Forms.PictureBox();
			this.buttonNuevaTarea = new System.Windows.Forms.Button();
			this.buttonNuevoProyecto = new System.Windows.Forms.Button();
			this.tabControlProyectos = new System.Windows.Forms.TabControl();
			this.tabPageProyecto = new System.Windows.Forms.TabPage();
			this.panelOperaciones = new System.Windows.Forms.Panel();
			this.buttonEliminar = new System.Windows.Forms.Button();
			this.buttonEditar = new System.Windows.Forms.Button();
			this.panelDetalle = new System.Windows.Forms.Panel();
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
			this.tabPageTareas = new System.Windows.Forms.TabPage();
			this.gbTiempos = new System.Windows.Forms.GroupBox();
			this.tbTiempoRestante = new System.Windows.Forms.TextBox();
			this.lbTiempoRestante = new System.Windows.Forms.Label();
			this.tbTiempoConsumido = new System.Windows.Forms.TextBox();
			this.lbTiempoConsumido = new System.Windows.Forms.Label();
			this.panelTareasProyecto = new System.Windows.Forms.Panel();
			this.dataGridTareas = new System.Windows.Forms.DataGrid();
			this.dataSetTareasProyecto = new ELVARIO.DataSetTareasProyecto();
			this.dataGridTableStyleTareas = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnRefTarea = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnNombreTarea = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnEstimadoHoras = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnTiempo = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnMinutosTarea = new System.Windows.Forms.DataGridTextBoxColumn();
			this.errorProviderProyecto = new System.Windows.Forms.ErrorProvider();
			this.oleDbConnectionProyectos = new System.Data.OleDb.OleDbConnection();
			this.oleDbDataAdapterTareasProyecto = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dataGridTextBoxColumnIdProyecto = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnReferencia = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnNombre = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnEstado = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnAlta = new System.Windows.Forms.DataGridTextBoxColumn();
			this.oleDbDataAdapterProyectos = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbDeleteCommandProyectos = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommandProyectos = new System.Data.OleDb.OleDbCommand();
			this.oleDbSelectCommandProyectos = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommandProyectos = new System.Data.OleDb.OleDbCommand();
			this.notifyIconModificar = new System.Windows.Forms.NotifyIcon(this.components);
			this.notifyIconGuardar = new System.Windows.Forms.NotifyIcon(this.components);
			this.notifyIconEliminar = new System.Windows.Forms.NotifyIcon(this.components);
			this.notifyIconCancelar = new System.Windows.Forms.NotifyIcon(this.components);
			this.buttonBuscar = new System.Windows.Forms.Button();
			this.contextMenuBuscar = new System.Windows.Forms.ContextMenu();
			this.menuItemReferencia = new System.Windows.Forms.MenuItem();
			this.menuItemNombre = new System.Windows.Forms.MenuItem();
			this.panelLista.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridProyectos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetProyectos)).BeginInit();
			this.panelAcciones.SuspendLayout();
			this.tabControlProyectos.SuspendLayout();
			this.tabPageProyecto.SuspendLayout();
			this.panelOperaciones.SuspendLayout();
			this.panelDetalle.SuspendLayout();
			this.tabPageTareas.SuspendLayout();
			this.gbTiempos.SuspendLayout();
			this.panelTareasProyecto.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridTareas)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetTareasProyecto)).BeginInit();
			this.SuspendLayout();
			// 
			// panelLista
			// 
			this.panelLista.Controls.Add(this.dataGridProyectos);
			this.panelLista.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLista.Location = new System.Drawing.Point(0, 0);
			this.panelLista.Name = "panelLista";
			this.panelLista.Size = new System.Drawing.Size(592, 120);
			this.panelLista.TabIndex = 0;
			// 
			// dataGridProyectos
			// 
			this.dataGridProyectos.AllowNavigation = false;
			this.dataGridProyectos.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.dataGridProyectos.CaptionVisible = false;
			this.dataGridProyectos.DataMember = "PROYECTO";
			this.dataGridProyectos.DataSource = this.dataSetProyectos;
			this.dataGridProyectos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridProyectos.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridProyectos.Location = new System.Drawing.Point(0, 0);
			this.dataGridProyectos.Name = "dataGridProyectos";
			this.dataGridProyectos.ReadOnly = true;
			this.dataGridProyectos.RowHeaderWidth = 20;
			this.dataGridProyectos.Size = new System.Drawing.Size(592, 120);
			this.dataGridProyectos.TabIndex = 0;
			this.dataGridProyectos.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										   this.dataGridTableStyleProyectos});
			this.dataGridProyectos.CurrentCellChanged += new System.EventHandler(this.dataGridProyectos_CurrentCellChanged);
			// 
			// dataSetProyectos
			// 
			this.dataSetProyectos.DataSetName = "DataSetProyectos";
			this.dataSetProyectos.Locale = new System.Globalization.CultureInfo("es-ES");
			// 
			// dataGridTableStyleProyectos
			// 
			this.dataGridTableStyleProyectos.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.dataGridTableStyleProyectos.DataGrid = this.dataGridProyectos;
			this.dataGridTableStyleProyectos.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																														  this.dgColumnaIdProyecto,
																														  this.dgColumnaReferencia,
																														  this.dgColumnaNombre,
																														  this.dgColumnaEstado,
																														  this.dgColumnaFechaAlta});
			this.dataGridTableStyleProyectos.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyleProyectos.MappingName = "PROYECTO";
			this.dataGridTableStyleProyectos.ReadOnly = true;
			this.dataGridTableStyleProyectos.RowHeaderWidth = 20;
			// 
			// dgColumnaIdProyecto
			// 
			this.dgColumnaIdProyecto.Format = "";
			this.dgColumnaIdProyecto.FormatInfo = null;
			this.dgColumnaIdProyecto.HeaderText = "Id.Proyecto";
			this.dgColumnaIdProyecto.MappingName = "idProyecto";
			this.dgColumnaIdProyecto.NullText = "?";
			this.dgColumnaIdProyecto.ReadOnly = true;
			this.dgColumnaIdProyecto.Width = 70;
			// 
			// dgColumnaReferencia
			// 
			this.dgColumnaReferencia.Format = "";
			this.dgColumnaReferencia.FormatInfo = null;
			this.dgColumnaReferencia.HeaderText = "Referencia";
			this.dgColumnaReferencia.MappingName = "referencia";
			this.dgColumnaReferencia.NullText = "?";
			this.dgColumnaReferencia.ReadOnly = true;
			this.dgColumnaReferencia.Width = 120;
			// 
			// dgColumnaNombre
			// 
			this.dgColumnaNombre.Format = "";
			this.dgColumnaNombre.FormatInfo = null;
			this.dgColumnaNombre.HeaderText = "Nombre";
			this.dgColumnaNombre.MappingName = "nombre";
			this.dgColumnaNombre.NullText = "?";
			this.dgColumnaNombre.ReadOnly = true;
			this.dgColumnaNombre.Width = 195;
			// 
			// dgColumnaEstado
			// 
			this.dgColumnaEstado.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgColumnaEstado.Format = "";
			this.dgColumnaEstado.FormatInfo = null;
			this.dgColumnaEstado.HeaderText = "Estado";
			this.dgColumnaEstado.MappingName = "estado";
			this.dgColumnaEstado.NullText = "?";
			this.dgColumnaEstado.ReadOnly = true;
			this.dgColumnaEstado.Width = 72;
			// 
			// dgColumnaFechaAlta
			// 
			this.dgColumnaFechaAlta.Format = "dd/MM/yyyy";
			this.dgColumnaFechaAlta.FormatInfo = null;
			this.dgColumnaFechaAlta.HeaderText = "Fecha de alta";
			this.dgColumnaFechaAlta.MappingName = "fechaAlta";
			this.dgColumnaFechaAlta.NullText = "?";
			this.dgColumnaFechaAlta.ReadOnly = true;
			this.dgColumnaFechaAlta.Width = 95;
			// 
			// panelAcciones
			// 
			this.panelAcciones.Controls.Add(this.buttonBuscar);
			this.panelAcciones.Controls.Add(this.cbFiltro);
			this.panelAcciones.Controls.Add(this.labelModulo);
			this.panelAcciones.Controls.Add(this.pictureBoxProyecto);
			this.panelAcciones.Controls.Add(this.buttonNuevaTarea);
			this.panelAcciones.Controls.Add(this.buttonNuevoProyecto);
			this.panelAcciones.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelAcciones.Location = new System.Drawing.Point(464, 120);
			this.panelAcciones.Name = "panelAcciones";
			this.panelAcciones.Size = new System.Drawing.Size(128, 283);
			this.panelAcciones.TabIndex = 2;
			// 
			// cbFiltro
			// 
			this.cbFiltro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFiltro.Items.AddRange(new object[] {
														  "Todos",
														  "Abiertos",
														  "Finalizados"});
			this.cbFiltro.Location = new System.Drawing.Point(8, 48);
			this.cbFiltro.Name = "cbFiltro";
			this.cbFiltro.Size = new System.Drawing.Size(112, 21);
			this.cbFiltro.TabIndex = 8;
			this.cbFiltro.SelectedIndexChanged += new System.EventHandler(this.cbFiltro_SelectedIndexChanged);
			// 
			// labelModulo
			// 
			this.labelModulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelModulo.Location = new System.Drawing.Point(48, 18);
			this.labelModulo.Name = "labelModulo";
			this.labelModulo.Size = new System.Drawing.Size(64, 16);
			this.labelModulo.TabIndex = 7;
			this.labelModulo.Text = "Proyectos";
			// 
			// pictureBoxProyecto
			// 
			this.pictureBoxProyecto.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxProyecto.Image")));
			this.pictureBoxProyecto.Location = new System.Drawing.Point(16, 8);
			this.pictureBoxProyecto.Name = "pictureBoxProyecto";
			this.pictureBoxProyecto.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxProyecto.TabIndex = 4;
			this.pictureBoxProyecto.TabStop = false;
			// 
			// buttonNuevaTarea
			// 
			this.buttonNuevaTarea.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonNuevaTarea.Location = new System.Drawing.Point(8, 248);
			this.buttonNuevaTarea.Name = "buttonNuevaTarea";
			this.buttonNuevaTarea.Size = new System.Drawing.Size(112, 23);
			this.buttonNuevaTarea.TabIndex = 6;
			this.buttonNuevaTarea.Text = "Nueva &tarea";
			this.buttonNuevaTarea.Click += new System.EventHandler(this.buttonNuevaTarea_Click);
			// 
			// buttonNuevoProyecto
			// 
			this.buttonNuevoProyecto.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonNuevoProyecto.Location = new System.Drawing.Point(8, 224);
			this.buttonNuevoProyecto.Name = "buttonNuevoProyecto";
			this.buttonNuevoProyecto.Size = new System.Drawing.Size(112, 23);
			this.buttonNuevoProyecto.TabIndex = 5;
			this.buttonNuevoProyecto.Text = "Nuevo &proyecto";
			this.buttonNuevoProyecto.Click += new System.EventHandler(this.buttonNuevoProyecto_Click);
			// 
			// tabControlProyectos
			// 
			this.tabControlProyectos.Controls.Add(this.tabPageProyecto);
			this.tabControlProyectos.Controls.Add(this.tabPageTareas);
			this.tabControlProyectos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlProyectos.Location = new System.Drawing.Point(0, 120);
			this.tabControlProyectos.Name = "tabControlProyectos";
			this.tabControlProyectos.SelectedIndex = 0;
			this.tabControlProyectos.Size = new System.Drawing.Size(464, 283);
			this.tabControlProyectos.TabIndex = 3;
			// 
			// tabPageProyecto
			// 
			this.tabPageProyecto.Controls.Add(this.panelOperaciones);
			this.tabPageProyecto.Controls.Add(this.panelDetalle);
			this.tabPageProyecto.Location = new System.Drawing.Point(4, 22);
			this.tabPageProyecto.Name = "tabPageProyecto";
			this.tabPageProyecto.Size = new System.Drawing.Size(456, 257);
			this.tabPageProyecto.TabIndex = 0;
			this.tabPageProyecto.Text = "Proyecto";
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
			this.buttonEliminar.TabIndex = 4;
			this.buttonEliminar.Text = "&Eliminar proyecto";
			this.buttonEliminar.Click += new System.EventHandler(this.buttonEliminar_Click);
			// 
			// buttonEditar
			// 
			this.buttonEditar.Image = ((System.Drawing.Image)(resources.GetObject("buttonEditar.Image")));
			this.buttonEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonEditar.Location = new System.Drawing.Point(48, 9);
			this.buttonEditar.Name = "buttonEditar";
			this.buttonEditar.Size = new System.Drawing.Size(180, 23);
			this.buttonEditar.TabIndex = 3;
			this.buttonEditar.Text = "&Modificar proyecto";
			this.buttonEditar.Click += new System.EventHandler(this.buttonEditar_Click);
			// 
			// panelDetalle
			// 
			this.panelDetalle.Controls.Add(this.cbEstado);
			this.panelDetalle.Controls.Add(this.lbEstado);
			this.panelDetalle.Controls.Add(this.lbFechaAlta);
			this.panelDetalle.Controls.Add(this.dtpFechaAlta);
			this.panelDetalle.Controls.Add(this.lbObservaciones);
			this.panelDetalle.Controls.Add(this.lbDescripcion);
			this.panelDetalle.Controls.Add(this.lbNombre);
			this.panelDetalle.Controls.Add(this.lbReferencia);
			this.panelDetalle.Controls.Add(this.lbIdProyecto);
			this.panelDetalle.Controls.Add(this.tbObservaciones);
			this.panelDetalle.Controls.Add(this.tbDescripcion);
			this.panelDetalle.Controls.Add(this.tbReferencia);
			this.panelDetalle.Controls.Add(this.tbNombre);
			this.panelDetalle.Controls.Add(this.tbIdProyecto);
			this.panelDetalle.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDetalle.Location = new System.Drawing.Point(0, 0);
			this.panelDetalle.Name = "panelDetalle";
			this.panelDetalle.Size = new System.Drawing.Size(456, 216);
			this.panelDetalle.TabIndex = 0;
			// 
			// cbEstado
			// 
			this.cbEstado.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetProyectos, "PROYECTO.estado"));
			this.cbEstado.DisplayMember = "PROYECTO.estado";
			this.cbEstado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEstado.Enabled = false;
			this.cbEstado.Items.AddRange(new object[] {
														  "abierto",
														  "finalizado"});
			this.cbEstado.Location = new System.Drawing.Point(336, 144);
			this.cbEstado.Name = "cbEstado";
			this.cbEstado.Size = new System.Drawing.Size(104, 21);
			this.cbEstado.TabIndex = 6;
			// 
			// lbEstado
			// 
			this.lbEstado.Location = new System.Drawing.Point(336, 128);
			this.lbEstado.Name = "lbEstado";
			this.lbEstado.Size = new System.Drawing.Size(100, 16);
			this.lbEstado.TabIndex = 14;
			this.lbEstado.Text = "Estado *";
			// 
			// lbFechaAlta
			// 
			this.lbFechaAlta.Location = new System.Drawing.Point(336, 88);
			this.lbFechaAlta.Name = "lbFechaAlta";
			this.lbFechaAlta.Size = new System.Drawing.Size(88, 16);
			this.lbFechaAlta.TabIndex = 12;
			this.lbFechaAlta.Text = "Fecha de alta *";
			// 
			// dtpFechaAlta
			// 
			this.dtpFechaAlta.CustomFormat = "dd/MM/yyyy";
			this.dtpFechaAlta.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetProyectos, "PROYECTO.fechaAlta"));
			this.dtpFechaAlta.Enabled = false;
			this.dtpFechaAlta.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpFechaAlta.Location = new System.Drawing.Point(336, 104);
			this.dtpFechaAlta.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dtpFechaAlta.Name = "dtpFechaAlta";
			this.dtpFechaAlta.Size = new System.Drawing.Size(104, 20);
			this.dtpFechaAlta.TabIndex = 5;
			// 
			// lbObservaciones
			// 
			this.lbObservaciones.Location = new System.Drawing.Point(8, 88);
			this.lbObservaciones.Name = "lbObservaciones";
			this.lbObservaciones.Size = new System.Drawing.Size(96, 16);
			this.lbObservaciones.TabIndex = 9;
			this.lbObservaciones.Text = "Observaciones";
			// 
			// lbDescripcion
			// 
			this.lbDescripcion.Location = new System.Drawing.Point(8, 48);
			this.lbDescripcion.Name = "lbDescripcion";
			this.lbDescripcion.Size = new System.Drawing.Size(88, 16);
			this.lbDescripcion.TabIndex = 8;
			this.lbDescripcion.Text = "Descripción";
			// 
			// lbNombre
			// 
			this.lbNombre.Location = new System.Drawing.Point(224, 8);
			this.lbNombre.Name = "lbNombre";
			this.lbNombre.Size = new System.Drawing.Size(72, 16);
			this.lbNombre.TabIndex = 7;
			this.lbNombre.Text = "Nombre *";
			// 
			// lbReferencia
			// 
			this.lbReferencia.Location = new System.Drawing.Point(96, 8);
			this.lbReferencia.Name = "lbReferencia";
			this.lbReferencia.Size = new System.Drawing.Size(72, 16);
			this.lbReferencia.TabIndex = 6;
			this.lbReferencia.Text = "Referencia *";
			// 
			// lbIdProyecto
			// 
			this.lbIdProyecto.Location = new System.Drawing.Point(8, 8);
			this.lbIdProyecto.Name = "lbIdProyecto";
			this.lbIdProyecto.Size = new System.Drawing.Size(72, 16);
			this.lbIdProyecto.TabIndex = 5;
			this.lbIdProyecto.Text = "Id.Proyecto *";
			// 
			// tbObservaciones
			// 
			this.tbObservaciones.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetProyectos, "PROYECTO.observaciones"));
			this.tbObservaciones.Location = new System.Drawing.Point(8, 104);
			this.tbObservaciones.MaxLength = 255;
			this.tbObservaciones.Multiline = true;
			this.tbObservaciones.Name = "tbObservaciones";
			this.tbObservaciones.ReadOnly = true;
			this.tbObservaciones.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbObservaciones.Size = new System.Drawing.Size(312, 104);
			this.tbObservaciones.TabIndex = 4;
			this.tbObservaciones.Text = "";
			// 
			// tbDescripcion
			// 
			this.tbDescripcion.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetProyectos, "PROYECTO.descripcion"));
			this.tbDescripcion.Location = new System.Drawing.Point(8, 64);
			this.tbDescripcion.MaxLength = 255;
			this.tbDescripcion.Name = "tbDescripcion";
			this.tbDescripcion.ReadOnly = true;
			this.tbDescripcion.Size = new System.Drawing.Size(432, 20);
			this.tbDescripcion.TabIndex = 3;
			this.tbDescripcion.Text = "";
			// 
			// tbReferencia
			// 
			this.tbReferencia.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetProyectos, "PROYECTO.referencia"));
			this.tbReferencia.Location = new System.Drawing.Point(96, 24);
			this.tbReferencia.MaxLength = 20;
			this.tbReferencia.Name = "tbReferencia";
			this.tbReferencia.ReadOnly = true;
			this.tbReferencia.Size = new System.Drawing.Size(112, 20);
			this.tbReferencia.TabIndex = 1;
			this.tbReferencia.Text = "";
			// 
			// tbNombre
			// 
			this.tbNombre.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetProyectos, "PROYECTO.nombre"));
			this.tbNombre.Location = new System.Drawing.Point(224, 24);
			this.tbNombre.MaxLength = 80;
			this.tbNombre.Name = "tbNombre";
			this.tbNombre.ReadOnly = true;
			this.tbNombre.Size = new System.Drawing.Size(216, 20);
			this.tbNombre.TabIndex = 2;
			this.tbNombre.Text = "";
			// 
			// tbIdProyecto
			// 
			this.tbIdProyecto.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dataSetProyectos, "PROYECTO.idProyecto"));
			this.tbIdProyecto.Location = new System.Drawing.Point(8, 24);
			this.tbIdProyecto.MaxLength = 8;
			this.tbIdProyecto.Name = "tbIdProyecto";
			this.tbIdProyecto.ReadOnly = true;
			this.tbIdProyecto.Size = new System.Drawing.Size(72, 20);
			this.tbIdProyecto.TabIndex = 0;
			this.tbIdProyecto.Text = "";
			// 
			// tabPageTareas
			// 
			this.tabPageTareas.Controls.Add(this.gbTiempos);
			this.tabPageTareas.Controls.Add(this.panelTareasProyecto);
			this.tabPageTareas.Location = new System.Drawing.Point(4, 22);
			this.tabPageTareas.Name = "tabPageTareas";
			this.tabPageTareas.Size = new System.Drawing.Size(456, 257);
			this.tabPageTareas.TabIndex = 1;
			this.tabPageTareas.Text = "Tareas";
			this.tabPageTareas.Visible = false;
			// 
			// gbTiempos
			// 
			this.gbTiempos.Controls.Add(this.tbTiempoRestante);
			this.gbTiempos.Controls.Add(this.lbTiempoRestante);
			this.gbTiempos.Controls.Add(this.tbTiempoConsumido);
			this.gbTiempos.Controls.Add(this.lbTiempoConsumido);
			this.gbTiempos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbTiempos.Location = new System.Drawing.Point(0, 200);
			this.gbTiempos.Name = "gbTiempos";
			this.gbTiempos.Size = new System.Drawing.Size(456, 57);
			this.gbTiempos.TabIndex = 1;
			this.gbTiempos.TabStop = false;
			this.gbTiempos.Text = "Tiempos del proyecto";
			// 
			// tbTiempoRestante
			// 
			this.tbTiempoRestante.Location = new System.Drawing.Point(320, 24);
			this.tbTiempoRestante.Name = "tbTiempoRestante";
			this.tbTiempoRestante.ReadOnly = true;
			this.tbTiempoRestante.Size = new System.Drawing.Size(128, 20);
			this.tbTiempoRestante.TabIndex = 7;
			this.tbTiempoRestante.Text = "";
			// 
			// lbTiempoRestante
			// 
			this.lbTiempoRestante.Location = new System.Drawing.Point(216, 26);
			this.lbTiempoRestante.Name = "lbTiempoRestante";
			this.lbTiempoRestante.Size = new System.Drawing.Size(104, 16);
			this.lbTiempoRestante.TabIndex = 6;
			this.lbTiempoRestante.Text = "Restante estimado:";
			// 
			// tbTiempoConsumido
			// 
			this.tbTiempoConsumido.Location = new System.Drawing.Point(80, 24);
			this.tbTiempoConsumido.Name = "tbTiempoConsumido";
			this.tbTiempoConsumido.ReadOnly = true;
			this.tbTiempoConsumido.Size = new System.Drawing.Size(120, 20);
			this.tbTiempoConsumido.TabIndex = 5;
			this.tbTiempoConsumido.Text = "";
			// 
			// lbTiempoConsumido
			// 
			this.lbTiempoConsumido.Location = new System.Drawing.Point(8, 26);
			this.lbTiempoConsumido.Name = "lbTiempoConsumido";
			this.lbTiempoConsumido.Size = new System.Drawing.Size(72, 16);
			this.lbTiempoConsumido.TabIndex = 4;
			this.lbTiempoConsumido.Text = "Consumido:";
			// 
			// panelTareasProyecto
			// 
			this.panelTareasProyecto.Controls.Add(this.dataGridTareas);
			this.panelTareasProyecto.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTareasProyecto.Location = new System.Drawing.Point(0, 0);
			this.panelTareasProyecto.Name = "panelTareasProyecto";
			this.panelTareasProyecto.Size = new System.Drawing.Size(456, 200);
			this.panelTareasProyecto.TabIndex = 0;
			// 
			// dataGridTareas
			// 
			this.dataGridTareas.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.dataGridTareas.CaptionBackColor = System.Drawing.Color.Navy;
			this.dataGridTareas.CaptionText = "Tareas del proyecto";
			this.dataGridTareas.DataMember = "TAREA";
			this.dataGridTareas.DataSource = this.dataSetTareasProyecto;
			this.dataGridTareas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridTareas.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTareas.Location = new System.Drawing.Point(0, 0);
			this.dataGridTareas.Name = "dataGridTareas";
			this.dataGridTareas.ReadOnly = true;
			this.dataGridTareas.RowHeaderWidth = 20;
			this.dataGridTareas.Size = new System.Drawing.Size(456, 200);
			this.dataGridTareas.TabIndex = 1;
			this.dataGridTareas.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									   this.dataGridTableStyleTareas});
			// 
			// dataSetTareasProyecto
			// 
			this.dataSetTareasProyecto.DataSetName = "DataSetTareasProyecto";
			this.dataSetTareasProyecto.Locale = new System.Globalization.CultureInfo("es-ES");
			// 
			// dataGridTableStyleTareas
			// 
			this.dataGridTableStyleTareas.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.dataGridTableStyleTareas.DataGrid = this.dataGridTareas;
			this.dataGridTableStyleTareas.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																														this.dataGridTextBoxColumnRefTarea,
																														this.dataGridTextBoxColumnNombreTarea,
																														this.dataGridTextBoxColumnEstimadoHoras,
																														this.dataGridTextBoxColumnTiempo,
																														this.dataGridTextBoxColumnMinutosTarea});
			this.dataGridTableStyleTareas.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyleTareas.MappingName = "TAREA";
			this.dataGridTableStyleTareas.ReadOnly = true;
			this.dataGridTableStyleTareas.RowHeaderWidth = 20;
			// 
			// dataGridTextBoxColumnRefTarea
			// 
			this.dataGridTextBoxColumnRefTarea.Format = "";
			this.dataGridTextBoxColumnRefTarea.FormatInfo = null;
			this.dataGridTextBoxColumnRefTarea.HeaderText = "Ref.Tarea";
			this.dataGridTextBoxColumnRefTarea.MappingName = "referencia";
			this.dataGridTextBoxColumnRefTarea.NullText = "?";
			this.dataGridTextBoxColumnRefTarea.ReadOnly = true;
			this.dataGridTextBoxColumnRefTarea.Width = 60;
			// 
			// dataGridTextBoxColumnNombreTarea
			// 
			this.dataGridTextBoxColumnNombreTarea.Format = "";
			this.dataGridTextBoxColumnNombreTarea.FormatInfo = null;
			this.dataGridTextBoxColumnNombreTarea.HeaderText = "Nombre";
			this.dataGridTextBoxColumnNombreTarea.MappingName = "nombre";
			this.dataGridTextBoxColumnNombreTarea.NullText = "?";
			this.dataGridTextBoxColumnNombreTarea.ReadOnly = true;
			this.dataGridTextBoxColumnNombreTarea.Width = 145;
			// 
			// dataGridTextBoxColumnEstimadoHoras
			// 
			this.dataGridTextBoxColumnEstimadoHoras.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumnEstimadoHoras.Format = "";
			this.dataGridTextBoxColumnEstimadoHoras.FormatInfo = null;
			this.dataGridTextBoxColumnEstimadoHoras.HeaderText = "Estimado horas";
			this.dataGridTextBoxColumnEstimadoHoras.MappingName = "estimacionHoras";
			this.dataGridTextBoxColumnEstimadoHoras.NullText = "?";
			this.dataGridTextBoxColumnEstimadoHoras.ReadOnly = true;
			this.dataGridTextBoxColumnEstimadoHoras.Width = 90;
			// 
			// dataGridTextBoxColumnTiempo
			// 
			this.dataGridTextBoxColumnTiempo.Format = "";
			this.dataGridTextBoxColumnTiempo.FormatInfo = null;
			this.dataGridTextBoxColumnTiempo.HeaderText = "Tiempo";
			this.dataGridTextBoxColumnTiempo.MappingName = "strTiempo";
			this.dataGridTextBoxColumnTiempo.NullText = "0h 0m";
			this.dataGridTextBoxColumnTiempo.ReadOnly = true;
			this.dataGridTextBoxColumnTiempo.Width = 50;
			// 
			// dataGridTextBoxColumnMinutosTarea
			// 
			this.dataGridTextBoxColumnMinutosTarea.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumnMinutosTarea.Format = "";
			this.dataGridTextBoxColumnMinutosTarea.FormatInfo = null;
			this.dataGridTextBoxColumnMinutosTarea.HeaderText = "(rg.minutos)";
			this.dataGridTextBoxColumnMinutosTarea.MappingName = "tiempoMinutos";
			this.dataGridTextBoxColumnMinutosTarea.NullText = "0";
			this.dataGridTextBoxColumnMinutosTarea.ReadOnly = true;
			this.dataGridTextBoxColumnMinutosTarea.Width = 70;
			// 
			// errorProviderProyecto
			// 
			this.errorProviderProyecto.ContainerControl = this;
			// 
			// oleDbConnectionProyectos
			// 
			this.oleDbConnectionProyectos.ConnectionString = @"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=""C:\home\desarrollo\proyectos\ELVARIO\data\elvario.mdb"";Jet OLEDB:Engine Type=5;Provider=""Microsoft.Jet.OLEDB.4.0"";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Mode=Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
			// 
			// oleDbDataAdapterTareasProyecto
			// 
			this.oleDbDataAdapterTareasProyecto.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapterTareasProyecto.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																													 new System.Data.Common.DataTableMapping("Table", "TAREA", new System.Data.Common.DataColumnMapping[] {
																																																							  new System.Data.Common.DataColumnMapping("idTarea", "idTarea"),
																																																							  new System.Data.Common.DataColumnMapping("referencia", "referencia"),
																																																							  new System.Data.Common.DataColumnMapping("nombre", "nombre"),
																																																							  new System.Data.Common.DataColumnMapping("estado", "estado"),
																																																							  new System.Data.Common.DataColumnMapping("estimacionHoras", "estimacionHoras"),
																																																							  new System.Data.Common.DataColumnMapping("tiempoMinutos", "tiempoMinutos"),
																																																							  new System.Data.Common.DataColumnMapping("strTiempo", "strTiempo")})});
			// 
			// oleDbSelectCommand1
			// 
			this.oleDbSelectCommand1.CommandText = @"SELECT T.idTarea, T.referencia, T.nombre, T.estado, T.estimacionHoras, SUM(TP.minutos) AS tiempoMinutos, tiempoMinutos AS strTiempo FROM (TAREA T LEFT OUTER JOIN TIEMPO TP ON T.idTarea = TP.idTarea) WHERE (T.idProyecto = ?) GROUP BY T.idTarea, T.referencia, T.nombre, T.estado, T.estimacionHoras ORDER BY T.referencia";
			this.oleDbSelectCommand1.Connection = this.oleDbConnectionProyectos;
			this.oleDbSelectCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("idProyecto", System.Data.OleDb.OleDbType.Integer, 0, "idProyecto"));
			// 
			// dataGridTextBoxColumnIdProyecto
			// 
			this.dataGridTextBoxColumnIdProyecto.Format = "";
			this.dataGridTextBoxColumnIdProyecto.FormatInfo = null;
			this.dataGridTextBoxColumnIdProyecto.HeaderText = "Id.Proyecto";
			this.dataGridTextBoxColumnIdProyecto.MappingName = "idProyecto";
			this.dataGridTextBoxColumnIdProyecto.NullText = "?";
			this.dataGridTextBoxColumnIdProyecto.ReadOnly = true;
			this.dataGridTextBoxColumnIdProyecto.Width = 70;
			// 
			// dataGridTextBoxColumnReferencia
			// 
			this.dataGridTextBoxColumnReferencia.Format = "";
			this.dataGridTextBoxColumnReferencia.FormatInfo = null;
			this.dataGridTextBoxColumnReferencia.HeaderText = "Referencia";
			this.dataGridTextBoxColumnReferencia.MappingName = "referencia";
			this.dataGridTextBoxColumnReferencia.NullText = "?";
			this.dataGridTextBoxColumnReferencia.ReadOnly = true;
			this.dataGridTextBoxColumnReferencia.Width = 110;
			// 
			// dataGridTextBoxColumnNombre
			// 
			this.dataGridTextBoxColumnNombre.Format = "";
			this.dataGridTextBoxColumnNombre.FormatInfo = null;
			this.dataGridTextBoxColumnNombre.HeaderText = "Nombre";
			this.dataGridTextBoxColumnNombre.MappingName = "nombre";
			this.dataGridTextBoxColumnNombre.NullText = "?";
			this.dataGridTextBoxColumnNombre.ReadOnly = true;
			this.dataGridTextBoxColumnNombre.Width = 220;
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
			this.dataGridTextBoxColumnEstado.Width = 75;
			// 
			// dataGridTextBoxColumnAlta
			// 
			this.dataGridTextBoxColumnAlta.Format = "dd/MM/yyyy";
			this.dataGridTextBoxColumnAlta.FormatInfo = null;
			this.dataGridTextBoxColumnAlta.HeaderText = "Fecha de alta";
			this.dataGridTextBoxColumnAlta.MappingName = "fechaAlta";
			this.dataGridTextBoxColumnAlta.NullText = "?";
			this.dataGridTextBoxColumnAlta.ReadOnly = true;
			this.dataGridTextBoxColumnAlta.Width = 90;
			// 
			// oleDbDataAdapterProyectos
			// 
			this.oleDbDataAdapterProyectos.DeleteCommand = this.oleDbDeleteCommandProyectos;
			this.oleDbDataAdapterProyectos.InsertCommand = this.oleDbInsertCommandProyectos;
			this.oleDbDataAdapterProyectos.SelectCommand = this.oleDbSelectCommandProyectos;
			this.oleDbDataAdapterProyectos.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																												 new System.Data.Common.DataTableMapping("Table", "PROYECTO", new System.Data.Common.DataColumnMapping[] {
																																																							 new System.Data.Common.DataColumnMapping("idProyecto", "idProyecto"),
																																																							 new System.Data.Common.DataColumnMapping("referencia", "referencia"),
																																																							 new System.Data.Common.DataColumnMapping("nombre", "nombre"),
																																																							 new System.Data.Common.DataColumnMapping("descripcion", "descripcion"),
																																																							 new System.Data.Common.DataColumnMapping("estado", "estado"),
																																																							 new System.Data.Common.DataColumnMapping("fechaAlta", "fechaAlta"),
																																																							 new System.Data.Common.DataColumnMapping("observaciones", "observaciones")})});
			this.oleDbDataAdapterProyectos.UpdateCommand = this.oleDbUpdateCommandProyectos;
			// 
			// oleDbDeleteCommandProyectos
			// 
			this.oleDbDeleteCommandProyectos.CommandText = "DELETE FROM PROYECTO WHERE (idProyecto = ?) AND (descripcion = ? OR ? IS NULL AND de" +
				"scripcion IS NULL) AND (estado = ?) AND (fechaAlta = ?) AND (nombre = ?) AND (ob" +
				"servaciones = ? OR ? IS NULL AND observaciones IS NULL) AND (referencia = ?)";
			this.oleDbDeleteCommandProyectos.Connection = this.oleDbConnectionProyectos;
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_idProyecto", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idProyecto", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_descripcion", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "descripcion", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_descripcion1", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "descripcion", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_estado", System.Data.OleDb.OleDbType.VarWChar, 12, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "estado", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_fechaAlta", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "fechaAlta", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_nombre", System.Data.OleDb.OleDbType.VarWChar, 80, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "nombre", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_observaciones", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "observaciones", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_observaciones1", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "observaciones", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_referencia", System.Data.OleDb.OleDbType.VarWChar, 20, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "referencia", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbInsertCommandProyectos
			// 
			this.oleDbInsertCommandProyectos.CommandText = "INSERT INTO PROYECTO(referencia, nombre, descripcion, estado, fechaAlta, observaci" +
				"ones) VALUES (?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommandProyectos.Connection = this.oleDbConnectionProyectos;
			this.oleDbInsertCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("referencia", System.Data.OleDb.OleDbType.VarWChar, 20, "referencia"));
			this.oleDbInsertCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("nombre", System.Data.OleDb.OleDbType.VarWChar, 80, "nombre"));
			this.oleDbInsertCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("descripcion", System.Data.OleDb.OleDbType.VarWChar, 255, "descripcion"));
			this.oleDbInsertCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("estado", System.Data.OleDb.OleDbType.VarWChar, 12, "estado"));
			this.oleDbInsertCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("fechaAlta", System.Data.OleDb.OleDbType.DBDate, 0, "fechaAlta"));
			this.oleDbInsertCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("observaciones", System.Data.OleDb.OleDbType.VarWChar, 255, "observaciones"));
			// 
			// oleDbSelectCommandProyectos
			// 
			this.oleDbSelectCommandProyectos.CommandText = "SELECT idProyecto, referencia, nombre, descripcion, estado, fechaAlta, observacion" +
				"es FROM PROYECTO ORDER BY fechaAlta DESC";
			this.oleDbSelectCommandProyectos.Connection = this.oleDbConnectionProyectos;
			// 
			// oleDbUpdateCommandProyectos
			// 
			this.oleDbUpdateCommandProyectos.CommandText = "UPDATE PROYECTO SET referencia = ?, nombre = ?, descripcion = ?, estado = ?, fecha" +
				"Alta = ?, observaciones = ? WHERE (idProyecto = ?) AND (descripcion = ? OR ? IS " +
				"NULL AND descripcion IS NULL) AND (estado = ?) AND (fechaAlta = ?) AND (nombre =" +
				" ?) AND (observaciones = ? OR ? IS NULL AND observaciones IS NULL) AND (referenc" +
				"ia = ?)";
			this.oleDbUpdateCommandProyectos.Connection = this.oleDbConnectionProyectos;
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("referencia", System.Data.OleDb.OleDbType.VarWChar, 20, "referencia"));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("nombre", System.Data.OleDb.OleDbType.VarWChar, 80, "nombre"));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("descripcion", System.Data.OleDb.OleDbType.VarWChar, 255, "descripcion"));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("estado", System.Data.OleDb.OleDbType.VarWChar, 12, "estado"));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("fechaAlta", System.Data.OleDb.OleDbType.DBDate, 0, "fechaAlta"));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("observaciones", System.Data.OleDb.OleDbType.VarWChar, 255, "observaciones"));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_idProyecto", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idProyecto", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_descripcion", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "descripcion", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_descripcion1", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "descripcion", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_estado", System.Data.OleDb.OleDbType.VarWChar, 12, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "estado", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_fechaAlta", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "fechaAlta", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_nombre", System.Data.OleDb.OleDbType.VarWChar, 80, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "nombre", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_observaciones", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "observaciones", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_observaciones1", System.Data.OleDb.OleDbType.VarWChar, 255, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "observaciones", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommandProyectos.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_referencia", System.Data.OleDb.OleDbType.VarWChar, 20, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "referencia", System.Data.DataRowVersion.Original, null));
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
			// notifyIconCancelar
			// 
			this.notifyIconCancelar.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconCancelar.Icon")));
			this.notifyIconCancelar.Text = "";
			// 
			// buttonBuscar
			// 
			this.buttonBuscar.ContextMenu = this.contextMenuBuscar;
			this.buttonBuscar.Image = ((System.Drawing.Image)(resources.GetObject("buttonBuscar.Image")));
			this.buttonBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonBuscar.Location = new System.Drawing.Point(8, 80);
			this.buttonBuscar.Name = "buttonBuscar";
			this.buttonBuscar.Size = new System.Drawing.Size(112, 23);
			this.buttonBuscar.TabIndex = 12;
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
			// FormProyectos
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 403);
			this.Controls.Add(this.tabControlProyectos);
			this.Controls.Add(this.panelAcciones);
			this.Controls.Add(this.panelLista);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormProyectos";
			this.Text = "Control de proyectos";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormProyectos_Load);
			this.Closed += new System.EventHandler(this.FormProyectos_Closed);
			this.Enter += new System.EventHandler(this.FormProyectos_Enter);
			this.panelLista.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridProyectos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetProyectos)).EndInit();
			this.panelAcciones.ResumeLayout(false);
			this.tabControlProyectos.ResumeLayout(false);
			this.tabPageProyecto.ResumeLayout(false);
			this.panelOperaciones.ResumeLayout(false);
			this.panelDetalle.ResumeLayout(false);
			this.tabPageTareas.ResumeLayout(false);
			this.gbTiempos.ResumeLayout(false);
			this.panelTareasProyecto.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridTareas)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetTareasProyecto)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Rutina que se ejecuta cuando se carga el formulario.
		/// Se utiliza para realizar tareas de inicialización.
		/// </summary>
		private void FormProyectos_Load(object sender, System.EventArgs e)
		{
			// Counts open instances of this form in a global; the Closed handler decrements it, so
			// each Load must be matched by a Closed.
			Global.nInstanciasFormProyectos++;

			//Inicialización de estados de los controles errorProvider
			errorProviderProyecto.SetError(tbIdProyecto,"");
			// Clears any error marks, so a reopened form starts without the red icons left by an
			// earlier validation.
			errorProviderProyecto.SetError(tbReferencia,"");
			errorProviderProyecto.SetError(tbNombre,"");
			errorProviderProyecto.SetError(tbDescripcion,"");
			errorProviderProyecto.SetError(tbObservaciones,"");
			errorProviderProyecto.SetError(dtpFechaAlta,"");
			errorProviderProyecto.SetError(cbEstado,"");
		}

		/// <summary>
		/// Rutina que se ejecuta cuando se muestra el formulario principal de la aplicación
		/// </summary>
		private void FormProyectos_Enter(object sender, System.EventArgs e)
		{
			// Reloads from the database each time the form receives focus, so changes made
			// elsewhere show up, and the previous row is kept where it still exists.
			cargarProyectosYPosicionarGrid();
		}

		/// <summary>
		/// Rutina que se ejecuta cuando se cierra el formulario principal de la aplicación
		/// </summary>
		private void FormProyectos_Closed(object sender, System.EventArgs e)
		{
			// Matches the increment in FormProyectos_Load.
			Global.nInstanciasFormProyectos--;
		}

		/// <summary>
		/// Rutina que se ejecuta cuando cambia la celda actual
		/// </summary>
		private void dataGridProyectos_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// tbIdProyecto is bound to the grid's current row, so by now it holds the newly
			// current project's id; the tasks and time totals are recomputed for it.
			actualizarDatagridTareas();
			// Highlights the whole row rather than leaving only the clicked cell current.
			dataGridProyectos.Select(dataGridProyectos.CurrentRowIndex);
		}

		/// <summary>
		/// Rutina que se ejecuta cuando cambia el filtro en el combo box de estados de proyecto
		/// </summary>
		private void cbFiltro_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(cbFiltro.SelectedIndex)
			{
				case 1: //"Abierto"
					strFiltro = "abierto";
					break;
				case 2: //"Finalizado"
					strFiltro = "finalizado";
					break;
				default: //"Todos" (si no, defaul general)
					strFiltro = "";
					break;
			}
			// After the reload the binding moves to the first row of the new list, so the tasks
			// shown next belong to that row.
			cargarDataSetProyectos(dataSetProyectos);
			dataGridProyectos.Focus();

			actualizarDatagridTareas();
		}

		/// <summary>
		/// Método para actualizar los datos de la tabla PROYECTO de la bd,
		/// con la fecha de alta de los proyectos en orden descendente
		/// de esta forma:
		/// SELECT idProyecto, referencia, nombre, descripcion, observaciones, fechaAlta, estado  FROM PROYECTO ORDER BY fechaAlta DESC
		/// si strFiltro no está vacío lo incorpora así:
		/// SELECT idProyecto, referencia, nombre, descripcion, observaciones, fechaAlta, estado  FROM PROYECTO  WHERE estado=strFiltro ORDER BY fechaAlta DESC
		/// </summary>
		/// <param name="ds">DataSet a actualizar</param>
		/// <returns>1 si se actualiza con éxito, 0 en caso contrario</returns>
		private int cargarDataSetProyectos(DataSetProyectos ds)
		{
			//Previo: limpiar dataset de datos anteriores (pq el DataAdapter no quita los datos de la tabla)
			oleDbDataAdapterProyectos.SelectCommand.Connection.ConnectionString = Global.STRCONEXIONDB;
			// The SELECT is rebuilt on every call because strFiltro can change between calls; with
			// strFiltro "abierto" it becomes "... FROM PROYECTO WHERE estado=<quoted abierto>
			// ORDER BY fechaAlta DESC", newest projects first.
			oleDbDataAdapterProyectos.SelectCommand.CommandText = "SELECT idProyecto, referencia, nombre, descripcion, observaciones, fechaAlta, estado "+
											" FROM PROYECTO " +
											((strFiltro != "" ? " WHERE estado="+LibString.sqlString(strFiltro) : "")+
											" ORDER BY fechaAlta DESC");
			// The grid is released before ds.Clear() so it does not react to the rows being
			// removed; Fill only adds rows, so without Clear the old rows would stay beside the
			// new ones.
			LibGeneral.desligarDataGrid(dataGridProyectos);
			ds.Clear(); 
			try
			{
				oleDbDataAdapterProyectos.Fill(ds);
			}
			catch(Exception)
			{
				// On failure the dataset stays empty and 0 is returned; callers in this class
				// ignore the return value.
				LogError.escribirLinea("Error obteniendo datos de PROYECTO para DataSet");
				return 0;
			}
			finally
			{
				// Runs in finally so the grid is bound to the PROYECTO table again whether Fill
				// succeeded, failed or returned early.
				LibGeneral.enlazarDataGrid(dataGridProyectos, ds, "PROYECTO");
			}

			// Reached only when Fill did not throw.
			return 1;
		}

		/// <summary>
		/// Rutina que actualiza el DataSet con las tareas pertenecientes al proyecto seleccionado,
		/// con el tiempo consumido por cada tarea en minutos y en formato horas/minutos.
		/// </summary>
		/// <param name="ds">DataSet a actualizar</param>
		/// <returns>1 si se actualiza con éxito, 0 en caso contrario</returns>
		private int cargarDataSetTareasProyecto(DataSetTareasProyecto ds)
		{
			//Previo: limpiar dataset de datos anteriores (pq el DataAdapter no quita los datos de la tabla)

			oleDbDataAdapterTareasProyecto.SelectCommand.Connection.ConnectionString = Global.STRCONEXIONDB;
			// LEFT JOIN keeps tasks with no TIEMPO rows; their SUM is NULL, so IIF gives ' 0h 0m'.
			// Otherwise minutes are split with integer division and mod 60, e.g. 135 minutes gives
			// 2 hours and 15 minutes. The single ? is filled from tbIdProyecto below.
			oleDbDataAdapterTareasProyecto.SelectCommand.CommandText = "SELECT T.idTarea, T.referencia, T.nombre, T.estado, T.estimacionHoras, SUM(TP.minutos) AS tiempoMinutos, "+
				"       IIF(tiempoMinutos IS NOT NULL, str(tiempoMinutos\\60) & 'h ' & str(tiempoMinutos mod 60) & 'm', ' 0h 0m') AS strTiempo "+
				"  FROM TAREA T LEFT JOIN TIEMPO TP ON T.idTarea=TP.idTarea"+ 
				"  WHERE T.idProyecto=? GROUP BY T.idTarea, T.referencia, T.nombre, T.estado, T.estimacionHoras"+
				"  ORDER BY T.referencia";


			// Same unbind, clear, fill and rebind order as cargarDataSetProyectos, for the TAREA
			// table and dataGridTareas.
			LibGeneral.desligarDataGrid(dataGridTareas);
			ds.Clear(); 
			try
			{
				// Parsing is inside the try, so an empty or non-numeric id throws, is logged like
				// a failed Fill, and leaves the task grid empty with a return of 0.
				oleDbDataAdapterTareasProyecto.SelectCommand.Parameters[0].Value = int.Parse(tbIdProyecto.Text.Trim());
				oleDbDataAdapterTareasProyecto.Fill(ds);
			}
			catch(Exception)
			{
				LogError.escribirLinea("Error obteniendo datos de TAREA de proyecto para DataSet");
				return 0;
			}
			finally
			{
				// Rebinds dataGridTareas even after a failure, so the grid shows the now empty
				// table.
				LibGeneral.enlazarDataGrid(dataGridTareas, ds, "TAREA");
			}

			return 1;
		}

		/// <summary>
		/// Rutina que refresca los datos de la lista de proyectos, situando
		/// la fila actual de la tabla de proyectos en la fila que se encontraba trabajando
		/// </summary>
		private void cargarProyectosYPosicionarGrid()
		{
			// Read before the reload, because the reload rebinds the grid and resets its current
			// row.
			int nProyectos=0; //número de proyectos
			// Can be -1 when the grid has no rows.
			int nFila = dataGridProyectos.CurrentRowIndex; //fila actualmente seleccionada

			//Actualización de dataset
			cargarDataSetProyectos(dataSetProyectos); //carga del dataset datos de la tabla PROYECTO de la bd.

			//Cálculo de fila inicial para posicionar cursor en grid
			nProyectos = dataSetProyectos.PROYECTO.Count;
			// If the reload leaves fewer rows than before (for example after a delete or a filter
			// change), a row index past the end, or -1 from an empty grid, is reset to the first row.
			nFilaActualProyecto = (nFila > (nProyectos-1) || nFila < 0 ? 0 : nFila);

			// With no projects nothing is selected and the task grid keeps its previous contents.
			if(nProyectos > 0) //si hay datos que mostrar
			{
				try
				{
					// Moving the current row also changes the bound detail controls, including
					// tbIdProyecto, used just below.
					dataGridProyectos.CurrentRowIndex = nFilaActualProyecto; //fila inicial
					// Both row 0 and the previous row, where it still exists, are unselected, so
					// only the restored row is highlighted.
					dataGridProyectos.UnSelect(0);
					dataGridProyectos.UnSelect(nFilaActualProyecto);
					dataGridProyectos.Select(nFilaActualProyecto);

					//Carga de Tareas de proyecto actual
					if(!tbIdProyecto.Text.Trim().Equals("")) actualizarDatagridTareas();

					// Focus returns to the project grid after actualizarDatagridTareas, which also
					// moves focus.
					dataGridProyectos.Focus();
				}
				catch(Exception)
				{
					// Any failure while positioning is only logged, with the row index read before
					// the reload.
					LogError.escribirLinea("Error posicionando en grid proyectos (id.fila:"+nFila.ToString().Trim()+")");
				}
			}
		}


		/// <summary>
		/// Método que realiza la carga del datagrid de tareas (y la inicialización de los controles del formulario)
		/// correspondientes al proyecto actualmente seleccionado.
		/// </summary>
		private void actualizarDatagridTareas()
		{
			// Nothing is reloaded or recomputed without a current project; the task grid and time
			// boxes keep whatever they showed.
			if(tbIdProyecto.Text.Trim() != "")
			{
				int nHorasEstimadas = 0; //horas estimadas de tareas del proyecto, según estimación inicial.
				int nTiempoProyectoCons = 0; //minutos consumidos de tareas del proyecto.
				int nEstimacion=0;           //minutos restantes estimados del proyecto.
				// The totals below are read from the grid that this fill rebinds, so the load must
				// come first.
				cargarDataSetTareasProyecto(dataSetTareasProyecto);
				dataGridProyectos.Select(dataGridProyectos.CurrentRowIndex);
				// Focusing the task grid and then the project grid leaves keyboard focus on the
				// project list.
				if(dataGridTareas.CanFocus) dataGridTareas.Focus();
				dataGridProyectos.Focus();
					
				//Cálculo de minutos de proyecto consumidos (fila a fila)
				int n=dataSetTareasProyecto.TAREA.Count;
				// Runs once per loaded task; n is the row count of the TAREA table just filled.
				for(int i=0;i<n;i++)
				{
					// Column 4 of the task table style is tiempoMinutos and column 2 is
					// estimacionHoras; a NULL cell, such as a task with no time logged, adds
					// nothing.
					if(! Convert.IsDBNull(dataGridTareas[i,4])) //si no está vacío el valor de minutos en el datagrid.
					{
						nTiempoProyectoCons+=Int32.Parse(dataGridTareas[i,4].ToString().Trim());
					} 
					if(! Convert.IsDBNull(dataGridTareas[i,2])) //si no está vacío el valor de horas estimadas en el datagrid.
					{
						nHorasEstimadas+=Int32.Parse(dataGridTareas[i,2].ToString().Trim());
					}
				}
				// The consumed total is formatted by LibString.strHhMm from minutes.
				tbTiempoConsumido.Text = LibString.strHhMm(nTiempoProyectoCons);
					
				// Remaining minutes equal the estimate in minutes minus minutes consumed. Example:
				// 10 estimated hours and 450 minutes consumed give 600 - 450 = 150.
				nEstimacion = nHorasEstimadas*60 - nTiempoProyectoCons; 
				
				//Mostrado del valor de minutos restantes
				if(nEstimacion < 0) //si se ha superado la estimación
				{
					// Over the estimate: e.g. 10 hours estimated and 700 minutes consumed give
					// -100, shown as "-" followed by 100 minutes formatted, on a red background.
					tbTiempoRestante.Text = "-"+LibString.strHhMm(-nEstimacion);
					tbTiempoRestante.BackColor = System.Drawing.Color.Red;
				}
				else 
					if(nEstimacion < (nEstimacion+nTiempoProyectoCons)/2) //menor del 50% de estim.
					{
						// nEstimacion + nTiempoProyectoCons is the estimate in minutes, so this is
						// "less than half the estimate remains": with 600 estimated, 150 < 300 is
						// yellow, while 400 remaining is not. Zero estimate and zero consumed give
						// 0 < 0, false, so green.
						tbTiempoRestante.Text = LibString.strHhMm(nEstimacion);
						tbTiempoRestante.BackColor = System.Drawing.Color.Yellow;
					}
					else //mostrar faltan
					{
						tbTiempoRestante.Text = LibString.strHhMm(nEstimacion);
						tbTiempoRestante.BackColor = System.Drawing.Color.GreenYellow;
					}
			}
		}



		/// <summary>
		/// Evento que ocurre cuando se hace click en el botón "Nuevo proyecto"
		/// </summary>
		private void buttonNuevoProyecto_Click(object sender, System.EventArgs e)
		{
			//Mostrado del formulario para la edición de proyectos
			FormEdicionProyecto frm = new FormEdicionProyecto();
			// Shown modally; this handler waits here until the edit dialog closes.
			frm.StartPosition = FormStartPosition.CenterParent;
			frm.ShowDialog(this);
			// cancelado reflects how the dialog was closed, not whether the insert reached the
			// database, so the list is reloaded either way after "Guardar".
			if(! frm.cancelado) //si se salió pulsando "Guardar" (aunque luego falle en la bd)
			{
				cargarDataSetProyectos(dataSetProyectos);
				// Reads the id from tbIdProyecto, already rebound to the reloaded list; on an
				// empty list the parse fails and the task grid is emptied.
				cargarDataSetTareasProyecto(dataSetTareasProyecto);
				// The row index and the stored row are both reset to 0, so the next reload
				// positions the grid at the first row; a list that the filter left empty has none.
				if(dataSetProyectos.PROYECTO.Count > 0) dataGridProyectos.CurrentRowIndex=nFilaActualProyecto = 0; //posición a la primera fila
			}
			dataGridProyectos.Focus();
			// ShowDialog does not dispose the form on close, so it is disposed here.
			frm.Dispose();
		}

		/// <summary>
		/// Evento que ocurre cuando se hace click en el botón "Nueva tarea"
		/// </summary>
		private void buttonNuevaTarea_Click(object sender, System.EventArgs e)
		{
			if(tbIdProyecto.Text.Trim() != "")
			{
				//Mostrado del formulario para la edición de tareas
				FormEdicionTarea frm = new FormEdicionTarea();
				// The new task is tied to the current project's id and reference, taken from the
				// bound detail fields.
				frm.setIdProyecto(int.Parse(tbIdProyecto.Text.Trim()));
				frm.setReferenciaProyecto(tbReferencia.Text.Trim());
				frm.StartPosition = FormStartPosition.CenterParent;
				frm.ShowDialog(this);

				// A saved task changes the task list and the time totals, so both are recomputed.
				if(! frm.cancelado) actualizarDatagridTareas();

				dataGridProyectos.Focus();
				frm.Dispose();
			} else MessageBox.Show("No se ha seleccionado proyecto al que asignar la nueva tarea.","Proyecto no seleccionado");
		}

		/// <summary>
		/// Evento que ocurre al hacer click en el botón "Eliminar proyecto"
		/// </summary>
		private void buttonEliminar_Click(object sender, System.EventArgs e)
		{
			// Receives the button chosen in the yes/no dialog; 1 is taken as "Sí".
			int resOp;
			if(tbIdProyecto.Text.Trim() != "")
			{
				// In edit mode this button is labelled "Cancelar". It cancels the edit begun by
				// "Modificar proyecto", so the bound row and its controls get back their values,
				// and leaves edit mode.
				if(modoEdicion) { BindingContext[dataSetProyectos, "PROYECTO"].CancelCurrentEdit(); setModoEdicion(false); }
				else
				{
					// A project whose task is being timed by the main MDI window is not deleted;
					// the user is warned instead.
					if(Global.FORMULARIOMDI.cronometrandoProyecto(Int32.Parse(tbIdProyecto.Text.Trim())))
						LibGeneral.dialogoAviso(this,"No se puede eliminar el proyecto al que pertenece la tarea que está siendo cronometrada en este momento.","Atención");
					else
					{
						string s = "Proyecto #"+tbIdProyecto.Text.Trim()+"\r\n"+
							" (Ref."+tbReferencia.Text.Trim()+").\r\n"+
							"¿Eliminar este proyecto y todas sus tareas?";
						// The confirmation quotes id and reference, and warns that the project's
						// tasks are deleted as well.
						resOp = LibGeneral.dialogoMensajeSiNo(this,s,"Eliminar proyecto","&Sí","&No");
						if(resOp == 1) //si la respuesta es afirmativa
						{
							// The deletion goes to the database through Proyecto, not through the
							// adapter's DeleteCommand; the reload below then drops the row from
							// the grid.
							Proyecto.dbEliminarConTareas(int.Parse(tbIdProyecto.Text.Trim()));
				
							cargarDataSetProyectos(dataSetProyectos);
							dataGridProyectos.Focus();
						}
					}
				}
			}
		}


		/// <summary>
		/// Rutina de búsqueda en los datos del datagrid de proyectos.
		/// Realiza la búsqueda en la columna número nColumna.
		/// </summary>
		public void posicionarBusquedaDataGrid(string strBusqueda, int nColumna)
		{
			// Search is a case-insensitive prefix match on the chosen column (1 reference, 2 name,
			// in table-style order), starting after the current row and wrapping round.
			bool encontrado=false;
			int nFila = dataGridProyectos.CurrentRowIndex; // fila actual en el datagrid
			int nProyectos = dataSetProyectos.PROYECTO.Count; // número de proyectos 
			// Starts at the next row, or at row 0 when the current row is the last. Example with 5
			// rows: current 3 scans 4, then 0..2; current 4 scans 0..4, then 0..3.
			int n = (nFila+1 < nProyectos ? nFila+1 : 0);
			while(n<nProyectos && ! encontrado)
				if(!(encontrado=dataGridProyectos[n,nColumna].ToString().ToLower().StartsWith(strBusqueda.ToLower()))) n++;
			// Second pass from the top, stopping before the starting row, so every row but the
			// current one is tried once.
			if(!encontrado) //buscar desde el principio de la tabla
			{
				n = 0;
				while(n<nFila && ! encontrado)
					if(!(encontrado=dataGridProyectos[n,nColumna].ToString().ToLower().StartsWith(strBusqueda.ToLower()))) n++;
			}
			if(encontrado) //si lo ha encontrado, seleccionarlo
			{
				// Moving the current row raises CurrentCellChanged, which reloads the tasks of the
				// found project.
				dataGridProyectos.CurrentRowIndex = n; //yendo a la fila encontrada del datagrid
				if(nFilaActualProyecto != dataGridProyectos.CurrentRowIndex) nFilaActualProyecto=dataGridProyectos.CurrentRowIndex;
			}
			// The old row is unselected and nFilaActualProyecto is selected; when nothing matches
			// this reselects the stored row, which may differ from the row the search began on.
			dataGridProyectos.UnSelect(nFila);
			dataGridProyectos.Select(nFilaActualProyecto);
			dataGridProyectos.Focus();
		}


		/// <summary>
		/// Evento que ocurre al hacer click en el botón "Buscar"
		/// </summary>
		private void buttonBuscar_Click(object sender, System.EventArgs e)
		{
			// The search menu needs at least one row; posicionarBusquedaDataGrid indexes grid
			// cells directly.
			if(dataSetProyectos.PROYECTO.Count > 0)
			{
				// Opens the reference/name menu at the button's top-left corner, the same menu set
				// as its ContextMenu.
				contextMenuBuscar.Show(buttonBuscar,new Point(0,0));
			}
			else LibGeneral.dialogoAviso(this,"No hay proyectos sobre los que buscar","Buscar");
		}

		/// <summary>
		/// Evento que ocurreal hacer click en la opción "Por referencia" del menú "Buscar"
		/// </summary>
		private void menuItemReferencia_Click(object sender, System.EventArgs e)
		{
			//Mostrado del diálogo de búsqueda
			FormBuscarString frmDialog = new FormBuscarString();
			// Prefills the dialog with the last reference searched, kept in a static field.
			frmDialog.setStringBusqueda(strBusquedaReferencia);
			frmDialog.setTituloDialogo("Buscar proyecto por referencia");
			frmDialog.StartPosition = FormStartPosition.CenterParent;
			frmDialog.ShowDialog(this);

			strBusquedaReferencia=frmDialog.getStringBusqueda(); //tomar valores introducidos en el diálogo
			// The dialog is shown again after each jump, so repeated "find next" uses the same
			// text; an empty string from the dialog ends the loop.
			while(strBusquedaReferencia != "")
			{
				posicionarBusquedaDataGrid(strBusquedaReferencia,1); //búsqueda del item en datagrids
				frmDialog.ShowDialog(this);
				strBusquedaReferencia=frmDialog.getStringBusqueda(); //tomar valores introducidos en el diálogo
			}
			// The one dialog instance serves every round of the loop and is disposed once at the
			// end.
			frmDialog.Dispose();
		}

		/// <summary>
		/// Evento que ocurreal hacer click en la opción "Por nombre" del menú "Buscar"
		/// </summary>
		private void menuItemNombre_Click(object sender, System.EventArgs e)
		{
			//Mostrado del diálogo de búsqueda
			FormBuscarString frmDialog = new FormBuscarString();
			// Same loop as the reference search, on column 2 and with its own remembered text.
			frmDialog.setStringBusqueda(strBusquedaNombre);
			frmDialog.setTituloDialogo("Buscar proyecto por nombre");
			frmDialog.StartPosition = FormStartPosition.CenterParent;
			frmDialog.ShowDialog(this);
			strBusquedaNombre=frmDialog.getStringBusqueda(); //tomar valores introducidos en el diálogo
			while(strBusquedaNombre != "")
			{
				posicionarBusquedaDataGrid(strBusquedaNombre,2); //búsqueda del item en datagrids
				frmDialog.ShowDialog(this);
				strBusquedaNombre=frmDialog.getStringBusqueda(); //tomar valores introducidos en el diálogo
			}
			frmDialog.Dispose();
		}
		

		/// <summary>
		/// Método para habilitar/deshabilitar el formulario detalle para la edición/modificación de datos
		/// </summary>
		private void setModoEdicion(bool activar)
		{
			// tbIdProyecto is not touched here, so the id stays read-only in both modes.
			modoEdicion=activar;
			//Asignación del valor de campo de solo lectura y de los controles habilitados
			tbReferencia.ReadOnly = tbNombre.ReadOnly = tbDescripcion.ReadOnly = tbObservaciones.ReadOnly = !activar;
			dtpFechaAlta.Enabled = cbEstado.Enabled = activar;
			// Disabling the grid keeps the current row, and so the row being edited, from changing
			// until a save or a cancel.
			dataGridProyectos.Enabled = buttonNuevoProyecto.Enabled = buttonNuevaTarea.Enabled = cbFiltro.Enabled = buttonBuscar.Enabled = !activar;
			// The same two buttons act as save and cancel in edit mode, which is why their
			// handlers branch on modoEdicion.
			buttonEditar.Text = (activar ? "&Guardar cambios" : "&Modificar proyecto");
			buttonEliminar.Text = (activar ? "&Cancelar" : "&Eliminar proyecto");
		}

		/// <summary>
		/// Evento que ocurre al hacer click sobre el botón "Modificar proyecto" (o "Guardar")
		/// </summary>
		private void buttonEditar_Click(object sender, System.EventArgs e)
		{
			// Both save and starting an edit need a current project.
			if(tbIdProyecto.Text.Trim() != "")
			{
				if(modoEdicion) //guardar cambios
				{
					// When validation fails, edit mode stays on and the error marks show which
					// fields to correct.
					if(! erroresFormulario())
					{
						//Creación del objeto proyecto para, tras actualizar sus datos, actualizar los datos del proyecto en la BD
						Proyecto p=new Proyecto();
						p.setIdProyecto(int.Parse(tbIdProyecto.Text.Trim()));
						p.setReferencia(tbReferencia.Text.Trim());
						p.setNombre(tbNombre.Text.Trim());
						p.setDescripcion(tbDescripcion.Text.Trim());
						p.setObservaciones(tbObservaciones.Text.Trim());
						p.setFechaAlta(dtpFechaAlta.Value);
						p.setEstado(cbEstado.Text.Trim());

						// The save goes to the database through Proyecto rather than the adapter's
						// UpdateCommand; the reload that follows clears the dataset, so the row
						// edit begun on the bound row is dropped and the stored values are shown.
						if(p.dbActualizarProyecto(Int32.Parse(tbIdProyecto.Text.Trim()))) //si se actualiza en la bd
						{
							setModoEdicion(! modoEdicion);
							cargarProyectosYPosicionarGrid();
						} else LibGeneral.dialogoAviso(this,"No se han podido actualizar los datos de este proyecto.","Error actualizando datos");
					}
				}
				else //pasar a modo modificación
				{
					// BeginEdit holds changes typed into the bound controls on the row, so a
					// cancel (CancelCurrentEdit in buttonEliminar_Click) can restore them.
					tbReferencia.Focus();
					((DataRowView)BindingContext[dataSetProyectos, "PROYECTO"].Current).BeginEdit();
					setModoEdicion(! modoEdicion);
				}
			}
		}

		/// <summary>
		/// Método para comprobar la validez de los datos introducidos en el formulario. Si
		/// encuentra algún error activa el control correspondiente (con un mensaje informativo en él).
		/// </summary>
		/// <returns>true si ha encontrado errores, false en caso contrario</returns> 
		private bool erroresFormulario()
		{
			// Passed by ref to each validator; a validator that fails leaves its message here for
			// the matching SetError.
			string strError="";
			//Recuperación de valores del formulario
			string strEstado = cbEstado.Text.Trim();

			//Inicialización de estados de los controles errorProvider
			errorProviderProyecto.SetError(tbReferencia,"");
			errorProviderProyecto.SetError(tbNombre,"");
			errorProviderProyecto.SetError(tbDescripcion,"");
			errorProviderProyecto.SetError(tbObservaciones,"");
			errorProviderProyecto.SetError(dtpFechaAlta,"");
			// Every mark is cleared first, so a field that is now valid loses an earlier error.
			errorProviderProyecto.SetError(cbEstado,"");

			//Comprobar si error en alguno de los campos
			if(!Validador.testReferenciaProyecto(ref strError,int.Parse(tbIdProyecto.Text.Trim()),tbReferencia.Text.Trim(),false,true))//referencia del proyecto
				errorProviderProyecto.SetError(tbReferencia,strError);
			// The reference check (previous statement) gets the project's own id so it can tell
			// the project apart from others with that reference.
			if(!Validador.testNombre(ref strError,tbNombre.Text.Trim(),true,"proyecto"))                //nombre del proyecto
				errorProviderProyecto.SetError(tbNombre,strError);
			if(!Validador.testDescripcion(ref strError,tbDescripcion.Text.Trim(),false))                //descripción del proyecto
				errorProviderProyecto.SetError(tbDescripcion,strError);
			if(!Validador.testObservaciones(ref strError,tbObservaciones.Text.Trim(),false))            //observaciones del proyecto
				errorProviderProyecto.SetError(tbObservaciones,strError);
			// An empty state is not flagged here; only text outside the listed items is.
			if(strEstado != "" && !cbEstado.Items.Contains(strEstado))                          //estado del proyecto
				errorProviderProyecto.SetError(cbEstado,"Se debe seleccionar una de las opciones listadas");

			// True when any checked control holds non-blank error text; dtpFechaAlta is only
			// cleared above, so its term is always empty here.
			bool res = ! (errorProviderProyecto.GetError(tbReferencia).Trim().Equals("")  && 
						  errorProviderProyecto.GetError(tbNombre).Trim().Equals("")      &&
						  errorProviderProyecto.GetError(tbDescripcion).Trim().Equals("") &&
						  errorProviderProyecto.GetError(tbObservaciones).Trim().Equals("")      &&
						  errorProviderProyecto.GetError(dtpFechaAlta).Trim().Equals("")) ||
						  ! errorProviderProyecto.GetError(cbEstado).Trim().Equals("");

			// true blocks the save in buttonEditar_Click.
			return res;
		}
	}
}
