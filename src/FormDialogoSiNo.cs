using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ELVARIO
{
	/// <summary>
	/// Descripción breve de FormDialogoSiNo.
	/// </summary>
	public class FormDialogoSiNo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBoxAviso;
		private System.Windows.Forms.GroupBox groupBoxAviso;
		private System.Windows.Forms.TextBox textBoxAviso;
		private System.Windows.Forms.Button buttonAceptar;
		private System.Windows.Forms.Button buttonCancelar;

		/// <summary>
		/// Static, so the last answer is shared by every instance and kept after the dialog closes.
		/// Each new dialog starts it as No.
		/// </summary>
		public static System.Windows.Forms.DialogResult opcion =
			System.Windows.Forms.DialogResult.No;

		/// <summary>
		/// Variable del diseñador requerida
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string strAceptar="&Aceptar";
		private string strCancelar="&Cancelar";

		public FormDialogoSiNo()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms.
			//
			InitializeComponent();
			setOpcion(System.Windows.Forms.DialogResult.No);
			// Establecemos los textos de los botones
			this.buttonAceptar.Text=strAceptar;
			this.buttonCancelar.Text=strCancelar;
		}

		// Para cambiar los textos
		public void setTextoTitulo(string texto) {this.Text=texto.Trim();}
		/// <summary>
		/// A null text throws on Trim.
		/// </summary>
		public void setTextoAviso(string texto) {this.textBoxAviso.Text=texto.Trim();}
		/// <summary>
		/// Changes the stored text and the visible button text together.
		/// </summary>
		public void setStrAceptar(string str) {this.buttonAceptar.Text=strAceptar=str;}
		public void setStrCancelar(string str) {this.buttonCancelar.Text=strCancelar=str;}

		// Para poder dar valor a la opcion seleccionada
		public void setOpcion(System.Windows.Forms.DialogResult dr) {opcion=dr;}
		public System.Windows.Forms.DialogResult getOpcion() {return(opcion);}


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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDialogoSiNo));
			this.pictureBoxAviso = new System.Windows.Forms.PictureBox();
			this.groupBoxAviso = new System.Windows.Forms.GroupBox();
			this.buttonCancelar = new System.Windows.Forms.Button();
			this.textBoxAviso = new System.Windows.Forms.TextBox();
			this.buttonAceptar = new System.Windows.Forms.Button();
			this.groupBoxAviso.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxAviso
			// 
			this.pictureBoxAviso.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAviso.Image")));
			this.pictureBoxAviso.Location = new System.Drawing.Point(192, 5);
			this.pictureBoxAviso.Name = "pictureBoxAviso";
			this.pictureBoxAviso.Size = new System.Drawing.Size(130, 120);
			this.pictureBoxAviso.TabIndex = 5;
			this.pictureBoxAviso.TabStop = false;
			// 
			// groupBoxAviso
			// 
			this.groupBoxAviso.Controls.Add(this.buttonCancelar);
			this.groupBoxAviso.Controls.Add(this.textBoxAviso);
			this.groupBoxAviso.Controls.Add(this.buttonAceptar);
			this.groupBoxAviso.Location = new System.Drawing.Point(8, 0);
			this.groupBoxAviso.Name = "groupBoxAviso";
			this.groupBoxAviso.Size = new System.Drawing.Size(176, 125);
			this.groupBoxAviso.TabIndex = 6;
			this.groupBoxAviso.TabStop = false;
			// 
			// buttonCancelar
			// 
			this.buttonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancelar.Location = new System.Drawing.Point(88, 96);
			this.buttonCancelar.Name = "buttonCancelar";
			this.buttonCancelar.TabIndex = 6;
			this.buttonCancelar.Text = "&Cancelar";
			this.buttonCancelar.Click += new System.EventHandler(this.buttonCancelar_Click);
			// 
			// textBoxAviso
			// 
			this.textBoxAviso.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxAviso.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxAviso.Location = new System.Drawing.Point(8, 25);
			this.textBoxAviso.Multiline = true;
			this.textBoxAviso.Name = "textBoxAviso";
			this.textBoxAviso.ReadOnly = true;
			this.textBoxAviso.Size = new System.Drawing.Size(160, 56);
			this.textBoxAviso.TabIndex = 5;
			this.textBoxAviso.Text = "Aviso";
			// 
			// buttonAceptar
			// 
			this.buttonAceptar.Location = new System.Drawing.Point(13, 96);
			this.buttonAceptar.Name = "buttonAceptar";
			this.buttonAceptar.TabIndex = 4;
			this.buttonAceptar.Text = "&Aceptar";
			this.buttonAceptar.Click += new System.EventHandler(this.buttonAceptar_Click);
			// 
			// FormDialogoSiNo
			// 
			this.AcceptButton = this.buttonAceptar;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancelar;
			this.ClientSize = new System.Drawing.Size(330, 130);
			this.Controls.Add(this.pictureBoxAviso);
			this.Controls.Add(this.groupBoxAviso);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogoSiNo";
			this.ShowInTaskbar = false;
			this.Text = "Aceptar/Cancelar";
			this.groupBoxAviso.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonCancelar_Click(object sender, System.EventArgs e)
		{
			// Escape also lands here through CancelButton. Closing from the title bar sets nothing
			// and leaves the No that the dialog starts with.
			setOpcion(System.Windows.Forms.DialogResult.No);
			this.Close();
		}

		private void buttonAceptar_Click(object sender, System.EventArgs e)
		{
			// ShowDialog cannot tell the two buttons apart here, so callers read getOpcion.
			setOpcion(System.Windows.Forms.DialogResult.Yes);
			this.Close();
		}
	}
}
