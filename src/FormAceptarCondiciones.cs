/*
 * Shows the terms of use from Global.strCabecera, with a header image when one was loaded, and
 * records in a flag whether the user pressed Aceptar. The caller reads that flag through
 * condicionesAceptadas after the dialog closes. Rechazar is also the CancelButton, so Esc or
 * closing the window ends with the flag still false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ELVARIO
{
	/// <summary>
	/// Condiciones de uso que se piden al usuario en su primer inicio.
	/// </summary>
	public class FormAceptarCondiciones : Form
	{
		private System.Windows.Forms.PictureBox pictureBoxCabecera;
		private System.Windows.Forms.TextBox textBoxCondiciones;
		private System.Windows.Forms.Button buttonAceptar;
		private System.Windows.Forms.Button buttonRechazar;
		/// <summary>
		/// Only Aceptar sets it; refusing or closing the window leaves it false.
		/// </summary>
		private bool aceptadas = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAceptarCondiciones()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Cabecera cargada por Global.cargarConfiguracion (imagen sólo si se encontró)
			if (Global.cabecera != null)
				this.pictureBoxCabecera.Image = Global.cabecera;
			// Each '\n' starts a new line of the read-only box, so "a\nb" shows as two lines.
			this.textBoxCondiciones.Lines = Global.strCabecera.Split('\n');
		}

		/// <summary>
		/// Gives false until Aceptar has been pressed, so reading it before the dialog closes says
		/// nothing final.
		/// </summary>
		public bool condicionesAceptadas() {return(aceptadas);}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAceptarCondiciones));
			this.pictureBoxCabecera = new System.Windows.Forms.PictureBox();
			this.textBoxCondiciones = new System.Windows.Forms.TextBox();
			this.buttonAceptar = new System.Windows.Forms.Button();
			this.buttonRechazar = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBoxCabecera
			// 
			this.pictureBoxCabecera.Location = new System.Drawing.Point(8, 8);
			this.pictureBoxCabecera.Name = "pictureBoxCabecera";
			this.pictureBoxCabecera.Size = new System.Drawing.Size(400, 60);
			this.pictureBoxCabecera.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxCabecera.TabIndex = 0;
			this.pictureBoxCabecera.TabStop = false;
			// 
			// textBoxCondiciones
			// 
			this.textBoxCondiciones.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxCondiciones.Location = new System.Drawing.Point(8, 76);
			this.textBoxCondiciones.Multiline = true;
			this.textBoxCondiciones.Name = "textBoxCondiciones";
			this.textBoxCondiciones.ReadOnly = true;
			this.textBoxCondiciones.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxCondiciones.Size = new System.Drawing.Size(400, 150);
			this.textBoxCondiciones.TabIndex = 1;
			this.textBoxCondiciones.Text = "";
			// 
			// buttonAceptar
			// 
			this.buttonAceptar.Location = new System.Drawing.Point(252, 234);
			this.buttonAceptar.Name = "buttonAceptar";
			this.buttonAceptar.TabIndex = 2;
			this.buttonAceptar.Text = "&Aceptar";
			this.buttonAceptar.Click += new System.EventHandler(this.buttonAceptar_Click);
			// 
			// buttonRechazar
			// 
			this.buttonRechazar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonRechazar.Location = new System.Drawing.Point(333, 234);
			this.buttonRechazar.Name = "buttonRechazar";
			this.buttonRechazar.TabIndex = 3;
			this.buttonRechazar.Text = "&Rechazar";
			this.buttonRechazar.Click += new System.EventHandler(this.buttonRechazar_Click);
			// 
			// FormAceptarCondiciones
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonRechazar;
			this.ClientSize = new System.Drawing.Size(416, 264);
			this.Controls.Add(this.pictureBoxCabecera);
			this.Controls.Add(this.textBoxCondiciones);
			this.Controls.Add(this.buttonAceptar);
			this.Controls.Add(this.buttonRechazar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAceptarCondiciones";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Condiciones de uso de ELVARIO";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonAceptar_Click(object sender, System.EventArgs e)
		{
			aceptadas = true;
			this.Close();
		}

		private void buttonRechazar_Click(object sender, System.EventArgs e)
		{
			// Setting false explicitly means a later refusal on the same instance overrides an
			// earlier acceptance.
			aceptadas = false;
			this.Close();
		}
	}
}
