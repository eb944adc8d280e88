/*
 * Dialog that lets the user add or subtract minutes or hours from the time recorded for one task
 * on one date. The caller passes the project, task, date and the task's and day's current minute
 * totals through the set methods, then calls inicializarFormulario so the read-only boxes and the
 * group title show them. On Aceptar, erroresFormulario checks the entered amount against a 24-hour
 * day and, on success, writes the new task total into nMinutosTareaDia. buttonAceptar_Click then
 * sends that total to Tiempo.dbActualizarTiempoTarea. The public cancelado flag stays true unless
 * that update reports success, so the caller reads it after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace ELVARIO
{
	/// <summary>
	/// Summary description for FormEdicionTiempo.
	/// </summary>
	public class FormEdicionTiempo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ErrorProvider errorProviderTiempo;
		private System.Windows.Forms.Panel panelOpciones;
		private System.Windows.Forms.Button buttonAceptar;
		private System.Windows.Forms.Button buttonCancelar;
		private System.Windows.Forms.Panel panelAjustes;
		private System.Windows.Forms.GroupBox groupBoxAjuste;
		private System.Windows.Forms.ComboBox comboBoxUnidades;
		private System.Windows.Forms.TextBox textBoxTiempo;
		private System.Windows.Forms.ComboBox comboBoxOperacion;
		private System.Windows.Forms.Label labelTarea;
		private System.Windows.Forms.Label labelTiempo;
		private System.Windows.Forms.Label labelTotalDiario;
		private System.Windows.Forms.PictureBox pictureBoxAjustes;
		private System.Windows.Forms.TextBox textBoxTarea;
		private System.Windows.Forms.TextBox textBoxTiempoTarea;
		private System.Windows.Forms.TextBox textBoxTiempoTotal;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public bool datosValidados = true;
		private int idProyecto = 0;
		private string refProyecto = "";
		private int idTarea = 0;
		private string referencia = "";
		private string nombre = "";
		private DateTime fecha = System.DateTime.Today;
		/// <summary>
		/// Minutes already booked to this task on fecha; replaced by the adjusted total once
		/// validation passes.
		/// </summary>
		private int nMinutosTareaDia = 0;
		/// <summary>
		/// Minutes booked to all tasks on fecha; used only as the bound for the 24-hour and
		/// non-negative checks, and never changed here.
		/// </summary>
		private int nMinutosTotalesDia = 0;
		/// <summary>
		/// Starts true and is cleared only by a successful database update, so closing by Cancelar,
		/// by Escape or after a failed update all leave it true.
		/// </summary>
		public bool cancelado = true;
				
		public FormEdicionTiempo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs with the field defaults, so values given later through the set methods appear
			// only after inicializarFormulario is called again.
			inicializarFormulario();
		}
		
		/// <summary>
		/// Each set method only stores its value; none refreshes the controls.
		/// </summary>
		public void setIdProyecto(int idProyecto)
		{
			this.idProyecto = idProyecto;
		}
		
		public void setRefProyecto(string referencia)
		{
			this.refProyecto = referencia;
		}
		
		public void setIdTarea(int idTarea)
		{
			this.idTarea = idTarea;
		}
		
		public void setReferencia(string referencia)
		{
			this.referencia = referencia;
		}
		
		public void setNombre(string nombre)
		{
			this.nombre = nombre;
		}
		
		public void setFecha(DateTime fecha)
		{
			this.fecha = fecha;
		}
		
		public void setNMinutosTareaDia(int minutos)
		{
			this.nMinutosTareaDia = minutos;
		}
		
		public void setNMinutosTotalesDia(int minutos)
		{
			this.nMinutosTotalesDia = minutos;
		}
		
		public void inicializarFormulario()
		{
			// Rellenar descripción del nombre de la tarea activa
			this.textBoxTarea.Text = "(Pr:" + this.refProyecto + ") " + this.referencia + "-" + this.nombre;
			
			// Rellenar tiempo total asignado a esta tarea hoy y tiempo total del día
			this.textBoxTiempoTarea.Text = Tiempo.strTiempoHorasMinutos(this.nMinutosTareaDia);
			this.textBoxTiempoTotal.Text = Tiempo.strTiempoHorasMinutos(this.nMinutosTotalesDia);
			
			// Rellenar título del grupo para incluir la fecha de ajuste
			this.groupBoxAjuste.Text = "Ajustar tiempo registrado con fecha " + fecha.ToShortDateString().Trim();
			
			// Both combos are DropDownList, so these texts must match their items exactly for the
			// string comparisons in erroresFormulario to work.
			this.comboBoxOperacion.Text = "Restar";
			this.comboBoxUnidades.Text = "minutos";
			this.textBoxTiempo.Select();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormEdicionTiempo));
			this.errorProviderTiempo = new System.Windows.Forms.ErrorProvider();
			this.panelOpciones = new System.Windows.Forms.Panel();
			this.buttonAceptar = new System.Windows.Forms.Button();
			this.buttonCancelar = new System.Windows.Forms.Button();
			this.panelAjustes = new System.Windows.Forms.Panel();
			this.groupBoxAjuste = new System.Windows.Forms.GroupBox();
			this.comboBoxUnidades = new System.Windows.Forms.ComboBox();
			this.textBoxTiempo = new System.Windows.Forms.TextBox();
			this.comboBoxOperacion = new System.Windows.Forms.ComboBox();
			this.labelTarea = new System.Windows.Forms.Label();
			this.labelTiempo = new System.Windows.Forms.Label();
			this.labelTotalDiario = new System.Windows.Forms.Label();
			this.pictureBoxAjustes = new System.Windows.Forms.PictureBox();
			this.textBoxTarea = new System.Windows.Forms.TextBox();
			this.textBoxTiempoTarea = new System.Windows.Forms.TextBox();
			this.textBoxTiempoTotal = new System.Windows.Forms.TextBox();
			this.panelOpciones.SuspendLayout();
			this.panelAjustes.SuspendLayout();
			this.groupBoxAjuste.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorProviderTiempo
			// 
			this.errorProviderTiempo.ContainerControl = this;
			// 
			// panelOpciones
			// 
			this.panelOpciones.Controls.Add(this.buttonCancelar);
			this.panelOpciones.Controls.Add(this.buttonAceptar);
			this.panelOpciones.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelOpciones.Location = new System.Drawing.Point(0, 125);
			this.panelOpciones.Name = "panelOpciones";
			this.panelOpciones.Size = new System.Drawing.Size(414, 32);
			this.panelOpciones.TabIndex = 0;
			// 
			// buttonAceptar
			// 
			this.buttonAceptar.Location = new System.Drawing.Point(132, 5);
			this.buttonAceptar.Name = "buttonAceptar";
			this.buttonAceptar.TabIndex = 7;
			this.buttonAceptar.Text = "&Aceptar";
			this.buttonAceptar.Click += new System.EventHandler(this.buttonAceptar_Click);
			// 
			// buttonCancelar
			// 
			this.buttonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancelar.Location = new System.Drawing.Point(207, 5);
			this.buttonCancelar.Name = "buttonCancelar";
			this.buttonCancelar.TabIndex = 8;
			this.buttonCancelar.Text = "&Cancelar";
			this.buttonCancelar.Click += new System.EventHandler(this.buttonCancelar_Click);
			// 
			// panelAjustes
			// 
			this.panelAjustes.Controls.Add(this.textBoxTiempoTotal);
			this.panelAjustes.Controls.Add(this.textBoxTiempoTarea);
			this.panelAjustes.Controls.Add(this.textBoxTarea);
			this.panelAjustes.Controls.Add(this.pictureBoxAjustes);
			this.panelAjustes.Controls.Add(this.labelTotalDiario);
			this.panelAjustes.Controls.Add(this.labelTiempo);
			this.panelAjustes.Controls.Add(this.labelTarea);
			this.panelAjustes.Controls.Add(this.groupBoxAjuste);
			this.panelAjustes.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelAjustes.Location = new System.Drawing.Point(0, 0);
			this.panelAjustes.Name = "panelAjustes";
			this.panelAjustes.Size = new System.Drawing.Size(414, 125);
			this.panelAjustes.TabIndex = 1;
			// 
			// groupBoxAjuste
			// 
			this.groupBoxAjuste.Controls.Add(this.comboBoxUnidades);
			this.groupBoxAjuste.Controls.Add(this.textBoxTiempo);
			this.groupBoxAjuste.Controls.Add(this.comboBoxOperacion);
			this.groupBoxAjuste.Location = new System.Drawing.Point(144, 60);
			this.groupBoxAjuste.Name = "groupBoxAjuste";
			this.groupBoxAjuste.Size = new System.Drawing.Size(264, 56);
			this.groupBoxAjuste.TabIndex = 3;
			this.groupBoxAjuste.TabStop = false;
			this.groupBoxAjuste.Text = "Ajustar tiempo registrado";
			// 
			// comboBoxUnidades
			// 
			this.comboBoxUnidades.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnidades.Items.AddRange(new object[] {
			                                                  	"minutos",
			                                                  	"horas"});
			this.comboBoxUnidades.Location = new System.Drawing.Point(164, 24);
			this.comboBoxUnidades.Name = "comboBoxUnidades";
			this.comboBoxUnidades.Size = new System.Drawing.Size(88, 21);
			this.comboBoxUnidades.TabIndex = 6;
			// 
			// textBoxTiempo
			// 
			this.textBoxTiempo.Location = new System.Drawing.Point(100, 24);
			this.textBoxTiempo.MaxLength = 4;
			this.textBoxTiempo.Name = "textBoxTiempo";
			this.textBoxTiempo.Size = new System.Drawing.Size(48, 20);
			this.textBoxTiempo.TabIndex = 5;
			this.textBoxTiempo.Text = "";
			this.textBoxTiempo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxOperacion
			// 
			this.comboBoxOperacion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOperacion.Items.AddRange(new object[] {
			                                                   	"Sumar",
			                                                   	"Restar"});
			this.comboBoxOperacion.Location = new System.Drawing.Point(12, 24);
			this.comboBoxOperacion.Name = "comboBoxOperacion";
			this.comboBoxOperacion.Size = new System.Drawing.Size(72, 21);
			this.comboBoxOperacion.TabIndex = 4;
			// 
			// labelTarea
			// 
			this.labelTarea.Location = new System.Drawing.Point(144, 10);
			this.labelTarea.Name = "labelTarea";
			this.labelTarea.Size = new System.Drawing.Size(46, 16);
			this.labelTarea.TabIndex = 5;
			this.labelTarea.Text = "Tarea:";
			// 
			// labelTiempo
			// 
			this.labelTiempo.Location = new System.Drawing.Point(144, 34);
			this.labelTiempo.Name = "labelTiempo";
			this.labelTiempo.Size = new System.Drawing.Size(46, 16);
			this.labelTiempo.TabIndex = 6;
			this.labelTiempo.Text = "Tiempo:";
			// 
			// labelTotalDiario
			// 
			this.labelTotalDiario.Location = new System.Drawing.Point(252, 34);
			this.labelTotalDiario.Name = "labelTotalDiario";
			this.labelTotalDiario.Size = new System.Drawing.Size(102, 16);
			this.labelTotalDiario.TabIndex = 7;
			this.labelTotalDiario.Text = "Tiempo total fecha:";
			// 
			// pictureBoxAjustes
			// 
			this.pictureBoxAjustes.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAjustes.Image")));
			this.pictureBoxAjustes.Location = new System.Drawing.Point(8, 2);
			this.pictureBoxAjustes.Name = "pictureBoxAjustes";
			this.pictureBoxAjustes.Size = new System.Drawing.Size(125, 120);
			this.pictureBoxAjustes.TabIndex = 8;
			this.pictureBoxAjustes.TabStop = false;
			// 
			// textBoxTarea
			// 
			this.textBoxTarea.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxTarea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxTarea.Location = new System.Drawing.Point(192, 8);
			this.textBoxTarea.MaxLength = 120;
			this.textBoxTarea.Name = "textBoxTarea";
			this.textBoxTarea.ReadOnly = true;
			this.textBoxTarea.Size = new System.Drawing.Size(214, 20);
			this.textBoxTarea.TabIndex = 1;
			this.textBoxTarea.Text = "";
			// 
			// textBoxTiempoTarea
			// 
			this.textBoxTiempoTarea.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxTiempoTarea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxTiempoTarea.Location = new System.Drawing.Point(192, 32);
			this.textBoxTiempoTarea.MaxLength = 4;
			this.textBoxTiempoTarea.Name = "textBoxTiempoTarea";
			this.textBoxTiempoTarea.ReadOnly = true;
			this.textBoxTiempoTarea.Size = new System.Drawing.Size(50, 20);
			this.textBoxTiempoTarea.TabIndex = 2;
			this.textBoxTiempoTarea.Text = "";
			// 
			// textBoxTiempoTotal
			// 
			this.textBoxTiempoTotal.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxTiempoTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxTiempoTotal.Location = new System.Drawing.Point(356, 32);
			this.textBoxTiempoTotal.MaxLength = 4;
			this.textBoxTiempoTotal.Name = "textBoxTiempoTotal";
			this.textBoxTiempoTotal.ReadOnly = true;
			this.textBoxTiempoTotal.Size = new System.Drawing.Size(50, 20);
			this.textBoxTiempoTotal.TabIndex = 3;
			this.textBoxTiempoTotal.Text = "";
			// 
			// FormEdicionTiempo
			// 
			this.AcceptButton = this.buttonAceptar;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancelar;
			this.ClientSize = new System.Drawing.Size(414, 157);
			this.Controls.Add(this.panelAjustes);
			this.Controls.Add(this.panelOpciones);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEdicionTiempo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ajuste de tiempo para la tarea";
			this.panelOpciones.ResumeLayout(false);
			this.panelAjustes.ResumeLayout(false);
			this.groupBoxAjuste.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonCancelar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void buttonAceptar_Click(object sender, System.EventArgs e)
		{
			// A false result means validation passed and nMinutosTareaDia already holds the new
			// total, which is the value stored.
			if (erroresFormulario() == false)
			{
				// Actualizar base de datos
				if(Tiempo.dbActualizarTiempoTarea(this.idTarea.ToString().Trim(),
				   this.fecha,this.nMinutosTareaDia) == false)
					LogError.escribirLinea("Error ajustando tiempo de tarea " + this.idTarea.ToString().Trim() + " a " + this.nMinutosTareaDia.ToString() + " minutos");
				else
					cancelado = false;
				// Reached after either success or a logged failure; on invalid input the dialog
				// stays open with the error icon shown.
				this.Close();
			}
		}
		
		private bool erroresFormulario()
		{
			bool bHayErrores = true;
			string strTiempoAjuste = this.textBoxTiempo.Text.Trim();
			// Clears any earlier message so that a corrected entry does not keep showing the old
			// error.
			this.errorProviderTiempo.SetError(this.textBoxTiempo, "");
						
			// Si el tiempo no está informado, error
			if(strTiempoAjuste.Equals(""))
				this.errorProviderTiempo.SetError(this.textBoxTiempo, "Es obligatorio introducir el tiempo de ajuste");
			// Si el tiempo contiene dígitos no numéricos, error
			else if(System.Text.RegularExpressions.Regex.IsMatch(strTiempoAjuste,"^[0-9]*$") == false)
				this.errorProviderTiempo.SetError(this.textBoxTiempo, "El valor del tiempo de ajuste sólo puede contener dígitos");
			else
			{
				// Only digits reach this point, and MaxLength is 4, so the value is 0 to 9999 and
				// Parse cannot overflow.
				int iTiempoAjuste = Int32.Parse(strTiempoAjuste);
				int iTotalHoras = 24;
				int iTotalMinutos = iTotalHoras*60;
				
				// Si el tiempo es mayor de 24 horas, error
				if((this.comboBoxUnidades.Text.Trim() == "minutos" && iTiempoAjuste > iTotalMinutos) ||
				   (this.comboBoxUnidades.Text.Trim() == "horas" && iTiempoAjuste > iTotalHoras))
					this.errorProviderTiempo.SetError(this.textBoxTiempo, "El tiempo de ajuste no puede ser mayor que " + iTotalHoras + " horas");
				
				// Si es operación es SUMAR y el total diario excede de 24h, error
				else if(this.comboBoxOperacion.Text.Trim().Equals("Sumar"))
				{
					// Example: adding 2 horas when the day already has 1380 minutes gives 120+1380
					// = 1500, which is over 1440, so it is rejected.
					if((this.comboBoxUnidades.Text.Trim() == "minutos" && (iTiempoAjuste+this.nMinutosTotalesDia) > iTotalMinutos) ||
					   (this.comboBoxUnidades.Text.Trim() == "horas" && (iTiempoAjuste*60+this.nMinutosTotalesDia) > iTotalMinutos))
						this.errorProviderTiempo.SetError(this.textBoxTiempo, "El tiempo total diario no puede ser mayor que " + iTotalHoras + " horas");
					else
					{
						this.setNMinutosTareaDia(this.nMinutosTareaDia+iTiempoAjuste*((this.comboBoxUnidades.Text.Trim() == "horas")?60:1));
						bHayErrores = false;
					}
				}
				// Si la operación es RESTAR y el total diario es negativo
				else
				{
					// The day total is checked before the task total. For example, removing 30
					// minutos from a task with 20 fails the second test even if the day has 300.
					if((this.comboBoxUnidades.Text.Trim() == "minutos" && (this.nMinutosTotalesDia-iTiempoAjuste) < 0) ||
					   (this.comboBoxUnidades.Text.Trim() == "horas" && (this.nMinutosTotalesDia-iTiempoAjuste*60) < 0))
						this.errorProviderTiempo.SetError(this.textBoxTiempo, "El tiempo total diario no puede ser negativo");
					else if((this.comboBoxUnidades.Text.Trim() == "minutos" && (this.nMinutosTareaDia-iTiempoAjuste) < 0) ||
					   (this.comboBoxUnidades.Text.Trim() == "horas" && (this.nMinutosTareaDia-iTiempoAjuste*60) < 0))
						this.errorProviderTiempo.SetError(this.textBoxTiempo, "El tiempo de una tarea no puede ser negativo");
					else
					{
						this.setNMinutosTareaDia(this.nMinutosTareaDia-iTiempoAjuste*((this.comboBoxUnidades.Text.Trim() == "horas")?60:1));
						bHayErrores = false;
					}
				}
			}			
			// True means a check failed and the error provider holds the message.
			return bHayErrores;
		}
	}
}
