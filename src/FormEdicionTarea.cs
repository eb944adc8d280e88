/*
 * Collects a new task's data for one project, checks it field by field with Validador and inserts
 * one row into TAREA over OleDb. The caller sets idProyecto and the project reference before
 * showing the form. Guardar runs erroresFormulario, which clears and refills the ErrorProvider
 * messages, and builds the parameterized INSERT only when no message remains. On success it logs,
 * sets cancelado to false and closes. Cancelar or a failed insert leaves cancelado true, so the
 * caller can read cancelado and datosValidados once the form has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace ELVARIO
{
	/// <summary>
	/// Formulario para la edición los datos de una tarea
	/// </summary>
	public class FormEdicionTarea:Form
	{
		private System.Windows.Forms.Panel panelDatos;
		private System.Windows.Forms.Panel panelAcciones;
		private System.Windows.Forms.TextBox tbEstimacionHorasTarea;
		private System.Windows.Forms.Label lbEstimacionTarea;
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
		private System.Windows.Forms.Button buttonCancelar;
		private System.Windows.Forms.Button buttonGuardar;
		private System.Windows.Forms.TextBox tbReferenciaProyecto;
		private System.Windows.Forms.ErrorProvider errorProviderTarea;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Sent as text in the last INSERT parameter; setIdProyecto is the setter.
		/// </summary>
		public int idProyecto; // identificador interno de proyecto
		/// <summary>
		/// Recomputed on every Guardar click as the inverse of erroresFormulario.
		/// </summary>
		public bool datosValidados = true;
		/// <summary>
		/// Starts true and becomes false only after ExecuteNonQuery returns without throwing, so
		/// every other way of closing the form reports a cancel.
		/// </summary>
		public bool cancelado = true;

		public FormEdicionTarea()
		{
			InitializeComponent();
			// The combo is already DropDownList from InitializeComponent, so setting Text selects
			// the matching listed item and makes "abierta" the default state.
			cbEstadoTarea.Text = "abierta";
			cbEstadoTarea.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormEdicionTarea));
			this.panelDatos = new System.Windows.Forms.Panel();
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
			this.tbReferenciaProyecto = new System.Windows.Forms.TextBox();
			this.panelAcciones = new System.Windows.Forms.Panel();
			this.buttonCancelar = new System.Windows.Forms.Button();
			this.buttonGuardar = new System.Windows.Forms.Button();
			this.errorProviderTarea = new System.Windows.Forms.ErrorProvider();
			this.panelDatos.SuspendLayout();
			this.panelAcciones.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDatos
			// 
			this.panelDatos.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tbEstimacionHorasTarea,
																					  this.lbEstimacionTarea,
																					  this.cbEstadoTarea,
																					  this.lbEstadoTarea,
																					  this.lbAltaTarea,
																					  this.dtpFechaAltaTarea,
																					  this.lbObservacionesTarea,
																					  this.lbDescripcionTarea,
																					  this.lbNombreTarea,
																					  this.lbReferenciaTarea,
																					  this.lbIdTarea,
																					  this.tbObservacionesTarea,
																					  this.tbDescripcionTarea,
																					  this.tbReferenciaTarea,
																					  this.tbNombreTarea,
																					  this.tbReferenciaProyecto});
			this.panelDatos.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDatos.Location = new System.Drawing.Point(0, 0);
			this.panelDatos.Name = "panelDatos";
			this.panelDatos.Size = new System.Drawing.Size(514, 232);
			this.panelDatos.TabIndex = 0;
			// 
			// tbEstimacionHorasTarea
			// 
			this.tbEstimacionHorasTarea.Location = new System.Drawing.Point(392, 192);
			this.tbEstimacionHorasTarea.MaxLength = 6;
			this.tbEstimacionHorasTarea.Name = "tbEstimacionHorasTarea";
			this.tbEstimacionHorasTarea.TabIndex = 7;
			this.tbEstimacionHorasTarea.Text = "";
			// 
			// lbEstimacionTarea
			// 
			this.lbEstimacionTarea.Location = new System.Drawing.Point(392, 176);
			this.lbEstimacionTarea.Name = "lbEstimacionTarea";
			this.lbEstimacionTarea.Size = new System.Drawing.Size(100, 16);
			this.lbEstimacionTarea.TabIndex = 60;
			this.lbEstimacionTarea.Text = "Estimación horas *";
			// 
			// cbEstadoTarea
			// 
			this.cbEstadoTarea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEstadoTarea.Items.AddRange(new object[] {
															   "abierta",
															   "finalizada"});
			this.cbEstadoTarea.Location = new System.Drawing.Point(392, 152);
			this.cbEstadoTarea.Name = "cbEstadoTarea";
			this.cbEstadoTarea.Size = new System.Drawing.Size(100, 21);
			this.cbEstadoTarea.TabIndex = 6;
			// 
			// lbEstadoTarea
			// 
			this.lbEstadoTarea.Location = new System.Drawing.Point(392, 136);
			this.lbEstadoTarea.Name = "lbEstadoTarea";
			this.lbEstadoTarea.Size = new System.Drawing.Size(100, 16);
			this.lbEstadoTarea.TabIndex = 58;
			this.lbEstadoTarea.Text = "Estado *";
			// 
			// lbAltaTarea
			// 
			this.lbAltaTarea.Location = new System.Drawing.Point(392, 96);
			this.lbAltaTarea.Name = "lbAltaTarea";
			this.lbAltaTarea.Size = new System.Drawing.Size(88, 16);
			this.lbAltaTarea.TabIndex = 57;
			this.lbAltaTarea.Text = "Fecha de alta *";
			// 
			// dtpFechaAltaTarea
			// 
			this.dtpFechaAltaTarea.CustomFormat = "dd/MM/yyyy";
			this.dtpFechaAltaTarea.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpFechaAltaTarea.Location = new System.Drawing.Point(392, 112);
			this.dtpFechaAltaTarea.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dtpFechaAltaTarea.Name = "dtpFechaAltaTarea";
			this.dtpFechaAltaTarea.Size = new System.Drawing.Size(100, 20);
			this.dtpFechaAltaTarea.TabIndex = 5;
			// 
			// lbObservacionesTarea
			// 
			this.lbObservacionesTarea.Location = new System.Drawing.Point(19, 98);
			this.lbObservacionesTarea.Name = "lbObservacionesTarea";
			this.lbObservacionesTarea.Size = new System.Drawing.Size(96, 16);
			this.lbObservacionesTarea.TabIndex = 55;
			this.lbObservacionesTarea.Text = "Observaciones";
			// 
			// lbDescripcionTarea
			// 
			this.lbDescripcionTarea.Location = new System.Drawing.Point(19, 58);
			this.lbDescripcionTarea.Name = "lbDescripcionTarea";
			this.lbDescripcionTarea.Size = new System.Drawing.Size(88, 16);
			this.lbDescripcionTarea.TabIndex = 54;
			this.lbDescripcionTarea.Text = "Descripción";
			// 
			// lbNombreTarea
			// 
			this.lbNombreTarea.Location = new System.Drawing.Point(280, 18);
			this.lbNombreTarea.Name = "lbNombreTarea";
			this.lbNombreTarea.Size = new System.Drawing.Size(72, 16);
			this.lbNombreTarea.TabIndex = 53;
			this.lbNombreTarea.Text = "Nombre *";
			// 
			// lbReferenciaTarea
			// 
			this.lbReferenciaTarea.Location = new System.Drawing.Point(152, 18);
			this.lbReferenciaTarea.Name = "lbReferenciaTarea";
			this.lbReferenciaTarea.Size = new System.Drawing.Size(72, 16);
			this.lbReferenciaTarea.TabIndex = 52;
			this.lbReferenciaTarea.Text = "Ref.Tarea *";
			// 
			// lbIdTarea
			// 
			this.lbIdTarea.Location = new System.Drawing.Point(19, 18);
			this.lbIdTarea.Name = "lbIdTarea";
			this.lbIdTarea.Size = new System.Drawing.Size(85, 16);
			this.lbIdTarea.TabIndex = 51;
			this.lbIdTarea.Text = "Ref.Proyecto *";
			// 
			// tbObservacionesTarea
			// 
			this.tbObservacionesTarea.Location = new System.Drawing.Point(19, 114);
			this.tbObservacionesTarea.MaxLength = 255;
			this.tbObservacionesTarea.Multiline = true;
			this.tbObservacionesTarea.Name = "tbObservacionesTarea";
			this.tbObservacionesTarea.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbObservacionesTarea.Size = new System.Drawing.Size(341, 100);
			this.tbObservacionesTarea.TabIndex = 4;
			this.tbObservacionesTarea.Text = "";
			// 
			// tbDescripcionTarea
			// 
			this.tbDescripcionTarea.Location = new System.Drawing.Point(19, 74);
			this.tbDescripcionTarea.MaxLength = 255;
			this.tbDescripcionTarea.Name = "tbDescripcionTarea";
			this.tbDescripcionTarea.Size = new System.Drawing.Size(477, 20);
			this.tbDescripcionTarea.TabIndex = 3;
			this.tbDescripcionTarea.Text = "";
			// 
			// tbReferenciaTarea
			// 
			this.tbReferenciaTarea.Location = new System.Drawing.Point(152, 34);
			this.tbReferenciaTarea.MaxLength = 20;
			this.tbReferenciaTarea.Name = "tbReferenciaTarea";
			this.tbReferenciaTarea.Size = new System.Drawing.Size(104, 20);
			this.tbReferenciaTarea.TabIndex = 1;
			this.tbReferenciaTarea.Text = "";
			// 
			// tbNombreTarea
			// 
			this.tbNombreTarea.Location = new System.Drawing.Point(280, 34);
			this.tbNombreTarea.MaxLength = 80;
			this.tbNombreTarea.Name = "tbNombreTarea";
			this.tbNombreTarea.Size = new System.Drawing.Size(216, 20);
			this.tbNombreTarea.TabIndex = 2;
			this.tbNombreTarea.Text = "";
			// 
			// tbReferenciaProyecto
			// 
			this.tbReferenciaProyecto.Location = new System.Drawing.Point(19, 34);
			this.tbReferenciaProyecto.MaxLength = 20;
			this.tbReferenciaProyecto.Name = "tbReferenciaProyecto";
			this.tbReferenciaProyecto.ReadOnly = true;
			this.tbReferenciaProyecto.Size = new System.Drawing.Size(109, 20);
			this.tbReferenciaProyecto.TabIndex = 0;
			this.tbReferenciaProyecto.Text = "";
			// 
			// panelAcciones
			// 
			this.panelAcciones.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.buttonCancelar,
																						 this.buttonGuardar});
			this.panelAcciones.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelAcciones.Location = new System.Drawing.Point(0, 232);
			this.panelAcciones.Name = "panelAcciones";
			this.panelAcciones.Size = new System.Drawing.Size(514, 32);
			this.panelAcciones.TabIndex = 1;
			// 
			// buttonCancelar
			// 
			this.buttonCancelar.Location = new System.Drawing.Point(257, 5);
			this.buttonCancelar.Name = "buttonCancelar";
			this.buttonCancelar.TabIndex = 9;
			this.buttonCancelar.Text = "&Cancelar";
			this.buttonCancelar.Click += new System.EventHandler(this.buttonCancelar_Click);
			// 
			// buttonGuardar
			// 
			this.buttonGuardar.Location = new System.Drawing.Point(182, 5);
			this.buttonGuardar.Name = "buttonGuardar";
			this.buttonGuardar.TabIndex = 8;
			this.buttonGuardar.Text = "&Guardar";
			this.buttonGuardar.Click += new System.EventHandler(this.buttonGuardar_Click);
			// 
			// errorProviderTarea
			// 
			this.errorProviderTarea.ContainerControl = this;
			// 
			// FormEdicionTarea
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(514, 264);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelAcciones,
																		  this.panelDatos});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEdicionTarea";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Datos de la tarea";
			this.panelDatos.ResumeLayout(false);
			this.panelAcciones.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Define el identificador del proyecto
		/// </summary>
		public void setIdProyecto(int idProyecto)
		{
			this.idProyecto = idProyecto;
		}

		/// <summary>
		/// Establece la referencia de proyecto
		/// </summary>
		public void setReferenciaProyecto(string referencia)
		{
			// The read-only box shows the trimmed reference, so referencia must not be null.
			tbReferenciaProyecto.Text = referencia.Trim();
		}// setReferenciaProyecto()


		/// <summary>
		/// Returns true when any watched control carries a non-empty message. All eight messages
		/// are cleared first, so errors from an earlier click do not linger. Example: a blank name
		/// makes testNombre return false, its message goes onto tbNombreTarea, and the method
		/// returns true.
		/// </summary>
		private bool erroresFormulario()
		{
			string mensajeErrorFormateado = "";
			string estado = cbEstadoTarea.Text.Trim();

			// vaciar cadenas de error
			errorProviderTarea.SetError(tbReferenciaProyecto,"");
			errorProviderTarea.SetError(tbReferenciaTarea,"");
			errorProviderTarea.SetError(tbNombreTarea,"");
			errorProviderTarea.SetError(tbDescripcionTarea,"");
			errorProviderTarea.SetError(tbObservacionesTarea,"");
			errorProviderTarea.SetError(tbEstimacionHorasTarea,"");
			errorProviderTarea.SetError(dtpFechaAltaTarea,"");
			errorProviderTarea.SetError(cbEstadoTarea,"");

			// Comprobar datos de entrada
			if(!Validador.testReferenciaTarea(ref mensajeErrorFormateado,0,tbReferenciaTarea.Text.Trim(),true,true))
				errorProviderTarea.SetError(tbReferenciaTarea,mensajeErrorFormateado);

			// mensajeErrorFormateado is shared by ref across these checks and is read only right
			// after a check fails, so a leftover message from an earlier check is never shown.
			if(!Validador.testNombre(ref mensajeErrorFormateado, tbNombreTarea.Text.Trim(),true,"tarea"))
				errorProviderTarea.SetError(tbNombreTarea,mensajeErrorFormateado);

			if(!Validador.testDescripcion(ref mensajeErrorFormateado,tbDescripcionTarea.Text.Trim(),false))
				errorProviderTarea.SetError(tbDescripcionTarea,mensajeErrorFormateado);

			if(!Validador.testObservaciones(ref mensajeErrorFormateado,tbObservacionesTarea.Text.Trim(),false))
				errorProviderTarea.SetError(tbObservacionesTarea,mensajeErrorFormateado);

			// The estimate is required, and MaxLength 6 already limits how much can be typed.
			if(!Validador.testValorNumericoA(ref mensajeErrorFormateado,this.tbEstimacionHorasTarea.Text.Trim(),true,"estimación"))
				errorProviderTarea.SetError(tbEstimacionHorasTarea,mensajeErrorFormateado);

			// An empty state skips the list check; with DropDownList the text can only be a listed
			// item or empty.
			if(estado!="")
				if(!cbEstadoTarea.Items.Contains(estado))
					errorProviderTarea.SetError(cbEstadoTarea,"Se debe seleccionar una de las opciones listadas");

			// Detectar si se ha producido algún error
			bool erroresEncontrados=!(errorProviderTarea.GetError(tbReferenciaProyecto).Trim().Equals("") &&
				errorProviderTarea.GetError(tbReferenciaTarea).Trim().Equals("") &&
				errorProviderTarea.GetError(tbNombreTarea).Trim().Equals("") &&
				errorProviderTarea.GetError(tbDescripcionTarea).Trim().Equals("") &&
				errorProviderTarea.GetError(tbObservacionesTarea).Trim().Equals("") &&
				errorProviderTarea.GetError(tbEstimacionHorasTarea).Trim().Equals("") &&
				errorProviderTarea.GetError(dtpFechaAltaTarea).Trim().Equals(""))||
				!errorProviderTarea.GetError(cbEstadoTarea).Trim().Equals("");

			// Messages are trimmed before comparing, so a whitespace-only message counts as no
			// error. The state combo is ORed in apart from the other seven controls.
			return erroresEncontrados;
		} /* erroresFormulario() */

		private void buttonCancelar_Click(object sender, System.EventArgs e)
		{
			// Closes without touching cancelado, so the caller sees a cancel.
			Close();
		} /* buttonCancelar_Click() */

		private void buttonGuardar_Click(object sender, System.EventArgs e)
		{
			String referenciaTarea,nombre,descripcion,observaciones,estimacionHorasTarea,estado,proyectoId;
			DateTime fechaAlta;
			String sentenciaSQL;
			OleDbConnection conexionBD;
			OleDbCommand cmdInsertar;

			// Nothing is read or written unless every check passed; on failure the ErrorProvider
			// icons stay visible.
			datosValidados=!erroresFormulario();

			if (datosValidados)
			{
				referenciaTarea=tbReferenciaTarea.Text;
				nombre=tbNombreTarea.Text;
				descripcion=tbDescripcionTarea.Text;
				observaciones=this.tbObservacionesTarea.Text;
				estimacionHorasTarea=this.tbEstimacionHorasTarea.Text;
				// The picker's date, passed as a date and not as text, so no locale can misread it.
				fechaAlta=dtpFechaAltaTarea.Value.Date;
				estado=cbEstadoTarea.Text;
				// The project id is sent as text, like the estimate.
				proyectoId=idProyecto.ToString().Trim();

				// Values go through ? placeholders and are never joined into the SQL text.
				sentenciaSQL="INSERT INTO TAREA (referencia, nombre, descripcion, observaciones, "+
					"estimacionHoras, fechaAlta, estado, idProyecto) "+
					"VALUES (?,?,?,?,?,?,?,?)";

				// establecer conexión con la BD
				conexionBD=new OleDbConnection(Global.STRCONEXIONDB);

				cmdInsertar=new OleDbCommand(sentenciaSQL,conexionBD);
				// OleDb binds parameters by position, not by name. The order of these calls must
				// match the order of the ? placeholders: referencia, nombre, descripcion,
				// observaciones, estimacionHoras, fechaAlta, estado, idProyecto.
				cmdInsertar.Parameters.AddWithValue("@referencia",referenciaTarea);
				cmdInsertar.Parameters.AddWithValue("@nombre",nombre);
				cmdInsertar.Parameters.AddWithValue("@descripcion",descripcion);
				cmdInsertar.Parameters.AddWithValue("@observaciones",observaciones);
				// The estimate is sent as the raw validated text, not as a number.
				cmdInsertar.Parameters.AddWithValue("@estimacionHoras",estimacionHorasTarea);
				cmdInsertar.Parameters.AddWithValue("@fechaAlta",fechaAlta);
				cmdInsertar.Parameters.AddWithValue("@estado",estado);
				cmdInsertar.Parameters.AddWithValue("@idProyecto",proyectoId);

				try {
					conexionBD.Open();
					// A log line is written only when at least one row is affected. With zero rows
					// nothing is logged, yet cancelado still becomes false and the form closes.
					if(cmdInsertar.ExecuteNonQuery()>0)
						LogError.escribirLinea("Inserción de tarea \""+tbReferenciaTarea.Text.Trim()+
							"\" para proyecto \""+tbReferenciaProyecto.Text.Trim()+"\" OK");
					conexionBD.Close();

					cancelado=false;

					Close();
				}
				catch (Exception ex) { 
					// The connection is closed here too, and the log holds the command text with
					// placeholders, not the values. The form stays open with cancelado still true,
					// so the user can correct the data and save again.
					conexionBD.Close();
					LogError.escribirLinea("Error ejecutando \""+cmdInsertar.CommandText.Trim()+"\": "+ex.Message);
					LibGeneral.dialogoAviso(this,"No se han podido guardar los datos de esta tarea.","Error guardando datos");
				}
			}// if
		} /* buttonGuardar_Click() */

	} /* class FormEdicionTarea */

} /* ELVARIO namespace */
