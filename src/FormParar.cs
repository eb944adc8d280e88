/*
 * Notice dialog that FormMain.pararCronometro shows as a modal child once the stopwatch has
 * stopped, with a picture, a read-only message and an Aceptar button to dismiss it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ELVARIO
{
    /// <summary>
    /// Formulario de aviso al detener el cronómetro
    /// </summary>
    public class FormParar : Form
    {
		private System.Windows.Forms.GroupBox groupBoxParar;
		private System.Windows.Forms.PictureBox pictureBoxParar;
		private System.Windows.Forms.Button buttonAceptar;
		/// <summary>
		/// Borderless, read-only and painted in the control colour, so the message reads as a
		/// label.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxAviso;
		/// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FormParar()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormParar));
			this.groupBoxParar = new System.Windows.Forms.GroupBox();
			this.pictureBoxParar = new System.Windows.Forms.PictureBox();
			this.buttonAceptar = new System.Windows.Forms.Button();
			this.textBoxAviso = new System.Windows.Forms.TextBox();
			this.groupBoxParar.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxParar
			// 
			this.groupBoxParar.Controls.Add(this.textBoxAviso);
			this.groupBoxParar.Controls.Add(this.buttonAceptar);
			this.groupBoxParar.Location = new System.Drawing.Point(142, 0);
			this.groupBoxParar.Name = "groupBoxParar";
			this.groupBoxParar.Size = new System.Drawing.Size(125, 125);
			this.groupBoxParar.TabIndex = 0;
			this.groupBoxParar.TabStop = false;
			// 
			// pictureBoxParar
			// 
			this.pictureBoxParar.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxParar.Image")));
			this.pictureBoxParar.Location = new System.Drawing.Point(8, 5);
			this.pictureBoxParar.Name = "pictureBoxParar";
			this.pictureBoxParar.Size = new System.Drawing.Size(125, 120);
			this.pictureBoxParar.TabIndex = 1;
			this.pictureBoxParar.TabStop = false;
			// 
			// buttonAceptar
			// 
			this.buttonAceptar.Location = new System.Drawing.Point(25, 96);
			this.buttonAceptar.Name = "buttonAceptar";
			this.buttonAceptar.TabIndex = 5;
			this.buttonAceptar.Text = "&Aceptar";
			this.buttonAceptar.Click += new System.EventHandler(this.buttonAceptar_Click);
			// 
			// textBoxAviso
			// 
			this.textBoxAviso.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxAviso.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxAviso.Location = new System.Drawing.Point(8, 32);
			this.textBoxAviso.Multiline = true;
			this.textBoxAviso.Name = "textBoxAviso";
			this.textBoxAviso.ReadOnly = true;
			this.textBoxAviso.Size = new System.Drawing.Size(112, 56);
			this.textBoxAviso.TabIndex = 6;
			this.textBoxAviso.Text = "Se ha detenido el cronómetro de tareas.";
			// 
			// FormParar
			// 
			this.AcceptButton = this.buttonAceptar;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(269, 128);
			this.Controls.Add(this.pictureBoxParar);
			this.Controls.Add(this.groupBoxParar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormParar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Detener cronómetro";
			this.groupBoxParar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Aceptar is also the AcceptButton, so pressing Enter closes the notice the same way; no
		/// result is set, as the caller ignores it.
		/// </summary>
		private void buttonAceptar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
    }
}
