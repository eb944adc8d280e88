/*
 * Shows a fixed-size dialog for entering a new project and, on Guardar, validates every field
 * before inserting one row into the PROYECTO table through OleDb. erroresFormulario attaches
 * per-field messages to errorProviderProyecto and reports whether any remain, and
 * buttonGuardar_Click saves only when none do. Two public flags let the caller find out what
 * happened after the dialog closes: datosValidados holds the last validation outcome, and
 * cancelado tells whether the insert ran.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace ELVARIO
{
	public class FormEdicionProyecto : System.Windows.Forms.Form
	{   
		private System.Windows.Forms.Panel panelDatos;
		private System.Windows.Forms.Panel panelAccion;
		private System.Windows.Forms.ComboBox cbEstado;
		private System.Windows.Forms.Label lbEstado;
		private System.Windows.Forms.Label lbFechaAlta;
		private System.Windows.Forms.DateTimePicker dtpFechaAlta;
		private System.Windows.Forms.Label lbObservaciones;
		private System.Windows.Forms.Label lbDescripcion;
		private System.Windows.Forms.Label lbNombre;
		private System.Windows.Forms.Label lbReferencia;
		private System.Windows.Forms.TextBox tbObservaciones;
		private System.Windows.Forms.TextBox tbDescripcion;
		private System.Windows.Forms.TextBox tbReferencia;
		private System.Windows.Forms.TextBox tbNombre;
		private System.Windows.Forms.Button buttonGuardar;
		private System.Windows.Forms.Button buttonCancelar;
		private System.Windows.Forms.ErrorProvider errorProviderProyecto;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts true and is overwritten on each Guardar click, so it stays true if the dialog is
		/// closed without ever pressing Guardar.
		/// </summary>
		public bool datosValidados = true;
		/// <summary>
		/// Starts true; the Cancelar button and the window's close box both leave it that way.
		/// </summary>
		public bool cancelado = true;
		

		
	
		public FormEdicionProyecto()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// With DropDownList, assigning Text selects the matching listed item, so a new project
			// defaults to the "abierto" state.
			cbEstado.Text = "abierto";
			cbEstado.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormEdicionProyecto));
			this.panelDatos = new System.Windows.Forms.Panel();
			this.cbEstado = new System.Windows.Forms.ComboBox();
			this.lbEstado = new System.Windows.Forms.Label();
			this.lbFechaAlta = new System.Windows.Forms.Label();
			this.dtpFechaAlta = new System.Windows.Forms.DateTimePicker();
			this.lbObservaciones = new System.Windows.Forms.Label();
			this.lbDescripcion = new System.Windows.Forms.Label();
			this.lbNombre = new System.Windows.Forms.Label();
			this.lbReferencia = new System.Windows.Forms.Label();
			this.tbObservaciones = new System.Windows.Forms.TextBox();
			this.tbDescripcion = new System.Windows.Forms.TextBox();
			this.tbReferencia = new System.Windows.Forms.TextBox();
			this.tbNombre = new System.Windows.Forms.TextBox();
			this.panelAccion = new System.Windows.Forms.Panel();
			this.buttonCancelar = new System.Windows.Forms.Button();
			this.buttonGuardar = new System.Windows.Forms.Button();
			this.errorProviderProyecto = new System.Windows.Forms.ErrorProvider();
			this.panelDatos.SuspendLayout();
			this.panelAccion.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDatos
			// 
			this.panelDatos.Controls.Add(this.cbEstado);
			this.panelDatos.Controls.Add(this.lbEstado);
			this.panelDatos.Controls.Add(this.lbFechaAlta);
			this.panelDatos.Controls.Add(this.dtpFechaAlta);
			this.panelDatos.Controls.Add(this.lbObservaciones);
			this.panelDatos.Controls.Add(this.lbDescripcion);
			this.panelDatos.Controls.Add(this.lbNombre);
			this.panelDatos.Controls.Add(this.lbReferencia);
			this.panelDatos.Controls.Add(this.tbObservaciones);
			this.panelDatos.Controls.Add(this.tbDescripcion);
			this.panelDatos.Controls.Add(this.tbReferencia);
			this.panelDatos.Controls.Add(this.tbNombre);
			this.panelDatos.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDatos.Location = new System.Drawing.Point(0, 0);
			this.panelDatos.Name = "panelDatos";
			this.panelDatos.Size = new System.Drawing.Size(514, 184);
			this.panelDatos.TabIndex = 0;
			// 
			// cbEstado
			// 
			this.cbEstado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEstado.Items.AddRange(new object[] {
														  "abierto",
														  "finalizado"});
			this.cbEstado.Location = new System.Drawing.Point(392, 152);
			this.cbEstado.Name = "cbEstado";
			this.cbEstado.Size = new System.Drawing.Size(104, 21);
			this.cbEstado.TabIndex = 5;
			// 
			// lbEstado
			// 
			this.lbEstado.Location = new System.Drawing.Point(392, 136);
			this.lbEstado.Name = "lbEstado";
			this.lbEstado.Size = new System.Drawing.Size(100, 16);
			this.lbEstado.TabIndex = 28;
			this.lbEstado.Text = "Estado *";
			// 
			// lbFechaAlta
			// 
			this.lbFechaAlta.Location = new System.Drawing.Point(392, 96);
			this.lbFechaAlta.Name = "lbFechaAlta";
			this.lbFechaAlta.Size = new System.Drawing.Size(88, 16);
			this.lbFechaAlta.TabIndex = 27;
			this.lbFechaAlta.Text = "Fecha de alta *";
			// 
			// dtpFechaAlta
			// 
			this.dtpFechaAlta.CustomFormat = "dd/MM/yyyy";
			this.dtpFechaAlta.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpFechaAlta.Location = new System.Drawing.Point(392, 112);
			this.dtpFechaAlta.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dtpFechaAlta.Name = "dtpFechaAlta";
			this.dtpFechaAlta.Size = new System.Drawing.Size(104, 20);
			this.dtpFechaAlta.TabIndex = 4;
			// 
			// lbObservaciones
			// 
			this.lbObservaciones.Location = new System.Drawing.Point(16, 96);
			this.lbObservaciones.Name = "lbObservaciones";
			this.lbObservaciones.Size = new System.Drawing.Size(96, 16);
			this.lbObservaciones.TabIndex = 25;
			this.lbObservaciones.Text = "Observaciones";
			// 
			// lbDescripcion
			// 
			this.lbDescripcion.Location = new System.Drawing.Point(16, 56);
			this.lbDescripcion.Name = "lbDescripcion";
			this.lbDescripcion.Size = new System.Drawing.Size(88, 16);
			this.lbDescripcion.TabIndex = 24;
			this.lbDescripcion.Text = "Descripción";
			// 
			// lbNombre
			// 
			this.lbNombre.Location = new System.Drawing.Point(200, 16);
			this.lbNombre.Name = "lbNombre";
			this.lbNombre.Size = new System.Drawing.Size(72, 16);
			this.lbNombre.TabIndex = 23;
			this.lbNombre.Text = "Nombre *";
			// 
			// lbReferencia
			// 
			this.lbReferencia.Location = new System.Drawing.Point(16, 16);
			this.lbReferencia.Name = "lbReferencia";
			this.lbReferencia.Size = new System.Drawing.Size(72, 16);
			this.lbReferencia.TabIndex = 22;
			this.lbReferencia.Text = "Referencia *";
			// 
			// tbObservaciones
			// 
			this.tbObservaciones.Location = new System.Drawing.Point(16, 112);
			this.tbObservaciones.MaxLength = 255;
			this.tbObservaciones.Multiline = true;
			this.tbObservaciones.Name = "tbObservaciones";
			this.tbObservaciones.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbObservaciones.Size = new System.Drawing.Size(352, 64);
			this.tbObservaciones.TabIndex = 3;
			this.tbObservaciones.Text = "";
			// 
			// tbDescripcion
			// 
			this.tbDescripcion.Location = new System.Drawing.Point(16, 72);
			this.tbDescripcion.MaxLength = 255;
			this.tbDescripcion.Name = "tbDescripcion";
			this.tbDescripcion.Size = new System.Drawing.Size(480, 20);
			this.tbDescripcion.TabIndex = 2;
			this.tbDescripcion.Text = "";
			// 
			// tbReferencia
			// 
			this.tbReferencia.Location = new System.Drawing.Point(16, 32);
			this.tbReferencia.MaxLength = 20;
			this.tbReferencia.Name = "tbReferencia";
			this.tbReferencia.Size = new System.Drawing.Size(160, 20);
			this.tbReferencia.TabIndex = 0;
			this.tbReferencia.Text = "";
			// 
			// tbNombre
			// 
			this.tbNombre.Location = new System.Drawing.Point(200, 32);
			this.tbNombre.MaxLength = 80;
			this.tbNombre.Name = "tbNombre";
			this.tbNombre.Size = new System.Drawing.Size(296, 20);
			this.tbNombre.TabIndex = 1;
			this.tbNombre.Text = "";
			// 
			// panelAccion
			// 
			this.panelAccion.Controls.Add(this.buttonCancelar);
			this.panelAccion.Controls.Add(this.buttonGuardar);
			this.panelAccion.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelAccion.Location = new System.Drawing.Point(0, 184);
			this.panelAccion.Name = "panelAccion";
			this.panelAccion.Size = new System.Drawing.Size(514, 40);
			this.panelAccion.TabIndex = 1;
			// 
			// buttonCancelar
			// 
			this.buttonCancelar.Location = new System.Drawing.Point(257, 8);
			this.buttonCancelar.Name = "buttonCancelar";
			this.buttonCancelar.TabIndex = 7;
			this.buttonCancelar.Text = "&Cancelar";
			this.buttonCancelar.Click += new System.EventHandler(this.buttonCancelar_Click);
			// 
			// buttonGuardar
			// 
			this.buttonGuardar.Location = new System.Drawing.Point(182, 8);
			this.buttonGuardar.Name = "buttonGuardar";
			this.buttonGuardar.TabIndex = 6;
			this.buttonGuardar.Text = "&Guardar";
			this.buttonGuardar.Click += new System.EventHandler(this.buttonGuardar_Click);
			// 
			// errorProviderProyecto
			// 
			this.errorProviderProyecto.ContainerControl = this;
			// 
			// FormEdicionProyecto
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(514, 224);
			this.Controls.Add(this.panelAccion);
			this.Controls.Add(this.panelDatos);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEdicionProyecto";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Datos del proyecto";
			this.panelDatos.ResumeLayout(false);
			this.panelAccion.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Returns true when at least one field has an error. All messages are cleared first, so a
		/// field fixed since the previous click loses its stale icon.
		/// </summary>
		private bool erroresFormulario()
		{
			string strError = "";
			string estado = cbEstado.Text.Trim();


			errorProviderProyecto.SetError(tbReferencia, "");
			errorProviderProyecto.SetError(tbNombre, "");
			errorProviderProyecto.SetError(tbDescripcion, "");
			errorProviderProyecto.SetError(tbObservaciones, "");
			errorProviderProyecto.SetError(dtpFechaAlta, "");
			errorProviderProyecto.SetError(cbEstado, "");


			if (!Validador.testReferenciaProyecto(ref strError, 0, tbReferencia.Text.Trim(), true, true)) errorProviderProyecto.SetError(tbReferencia, strError);
			if (!Validador.testNombre(ref strError, tbNombre.Text.Trim(), true, "proyecto")) errorProviderProyecto.SetError(tbNombre, strError);
			if (!Validador.testDescripcion(ref strError, tbDescripcion.Text.Trim(), false)) errorProviderProyecto.SetError(tbDescripcion, strError);
			if (!Validador.testObservaciones(ref strError, tbObservaciones.Text.Trim(), false)) errorProviderProyecto.SetError(tbObservaciones, strError);
			if (!Validador.testObservaciones(ref strError, cbEstado.Text.Trim(), false)) errorProviderProyecto.SetError(cbEstado, strError);			
		
			// An empty state passes this check. Non-empty text that is not a listed item gets this
			// message, which replaces any earlier one on cbEstado.
			if(estado != "" && !cbEstado.Items.Contains(estado)) errorProviderProyecto.SetError(cbEstado, "Se debe seleccionar una de las opciones listadas");
			

			// Negates the "all messages empty" conjunction. For example, if only tbNombre is
			// flagged, the conjunction is false and the result is true.
			bool result = !(errorProviderProyecto.GetError(tbReferencia).Trim().Equals("") 
				            && errorProviderProyecto.GetError(tbNombre).Trim().Equals("")
							&& errorProviderProyecto.GetError(tbDescripcion).Trim().Equals("")
							&& errorProviderProyecto.GetError(tbObservaciones).Trim().Equals("") 
							&& errorProviderProyecto.GetError(dtpFechaAlta).Trim().Equals("")
							&& errorProviderProyecto.GetError(cbEstado).Trim().Equals(""));
		
			return result;
		}

		/// <summary>
		/// Null, empty or whitespace-only input becomes DBNull, so the column is stored as NULL.
		/// For example, "  " becomes DBNull, while "abc " is passed on untrimmed.
		/// </summary>
		private static object valorParametro(string valor)
		{
			if (valor == null || valor.Trim() == "") return DBNull.Value;
			return valor;
		}

		private void buttonCancelar_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void buttonGuardar_Click(object sender, System.EventArgs e)
		{
			
			// The assignment is intentional and records the validation outcome. When there are
			// errors, nothing is saved and the dialog stays open with the error icons showing.
			if(datosValidados = !erroresFormulario())
			{
				string strReferencia, strNombre, strDescripcion, strObservaciones, strEstado;
				DateTime fechaAlta;
                OleDbConnection oleDbConn;
				OleDbCommand command;
				
				strReferencia = tbReferencia.Text;
				strNombre = tbNombre.Text;
				strDescripcion = tbDescripcion.Text;
				strObservaciones= tbObservaciones.Text;
				strEstado = cbEstado.Text;
				// Only the date part is kept; the picker's time of day is dropped.
				fechaAlta = dtpFechaAlta.Value.Date;

				// OleDb binds the ? placeholders by position, so the parameters below must be
				// added in exactly this column order; their names play no part in binding.
				string sqlCommand = ("INSERT INTO PROYECTO (referencia, nombre, descripcion, observaciones, fechaAlta, estado)"
						       +" VALUES (?, ?, ?, ?, ?, ?)");

				oleDbConn = new OleDbConnection(Global.STRCONEXIONDB);
				command = new OleDbCommand(sqlCommand, oleDbConn);
				command.Parameters.AddWithValue("referencia", valorParametro(strReferencia));
				command.Parameters.AddWithValue("nombre", valorParametro(strNombre));
				command.Parameters.AddWithValue("descripcion", valorParametro(strDescripcion));
				command.Parameters.AddWithValue("observaciones", valorParametro(strObservaciones));
				command.Parameters.Add("fechaAlta", OleDbType.Date).Value = fechaAlta;
				command.Parameters.AddWithValue("estado", valorParametro(strEstado));

				try
				{
					oleDbConn.Open();

					// A row count of zero is not logged, but the code still goes on to set
					// cancelado and close the dialog.
					if (command.ExecuteNonQuery() > 0)
						LogError.escribirLinea("Inserción de proyecto \""+ tbReferencia.Text.Trim() + "\" OK");
					
					oleDbConn.Close();
					// cancelado becomes false only after the insert runs without an exception. On
					// failure the dialog stays open and the user is told.
					cancelado = false;
					Close();
				}
				catch (System.Exception ex)
				{
					// The connection is closed on failure as well. The log records the SQL text
					// and the exception message, not the values that were entered.
					oleDbConn.Close();
					LogError.escribirLinea("Error ejecutando \""+ command.CommandText.Trim() + "\": " + ex.Message);
					LibGeneral.dialogoAviso(this, "No se han podido guardar los datos de este proyecto.", "Error guardando datos");
				}
			}
		}
	}
}
