/*
 * Shows a fixed-size dialog with a picture and a read-only, borderless multiline text box that
 * holds a warning. The caller sets the title and the message through the two setters before
 * showing it. The Aceptar button only closes the form.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;


namespace ELVARIO
	{
	// formulario sin campos editables para mostrar mensajes de aviso
	public class FormAvisoNoSePuede : System.Windows.Forms.Form
		{
		private System.Windows.Forms.PictureBox pictureBoxAviso;
		private System.Windows.Forms.GroupBox groupBoxAviso;
		private System.Windows.Forms.Button buttonAceptar;
		private System.ComponentModel.Container components = null;// general variable
		private System.Windows.Forms.TextBox textBoxAviso;     // Required designer variable.
		public FormAvisoNoSePuede()
			{
			InitializeComponent();
			}

		protected override void Dispose(bool disposing)
			{
			if(disposing)
				{
				if(components != null)
					{
					components.Dispose();
					}
				}
			base.Dispose(disposing);
			}
		//*************************************************************************
		// interface accessor: set title of dialog box
		// in: string
		//*************************************************************************
		public void setTextoTitulo(string texto)
			{
			// Leading and trailing spaces are dropped, and a null argument makes Trim throw.
			this.Text = texto.Trim();
			}
		//*************************************************************************
		// interface accessor: set message of dialog box
		// in: string
		//*************************************************************************
		public void setTextoAviso(string texto)
			{
			// Replaces the "Aviso" placeholder set in InitializeComponent with the trimmed
			// message.
			textBoxAviso.Text = texto.Trim();
			}
		private void InitializeComponent()
			{
			System.Resources.ResourceManager resources = new
				System.Resources.ResourceManager(typeof(FormAvisoNoSePuede));
			pictureBoxAviso = new System.Windows.Forms.PictureBox();
			groupBoxAviso = new System.Windows.Forms.GroupBox();
			textBoxAviso = new System.Windows.Forms.TextBox();
			buttonAceptar = new System.Windows.Forms.Button();
			groupBoxAviso.SuspendLayout();
			SuspendLayout();
			//
			// pictureBoxAviso
			//
			pictureBoxAviso.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAviso.Image")));
			pictureBoxAviso.Location = new System.Drawing.Point(192, 5);
			pictureBoxAviso.Name = "pictureBoxAviso";
			pictureBoxAviso.Size = new System.Drawing.Size(61, 120);
			pictureBoxAviso.TabIndex = 0;
			pictureBoxAviso.TabStop = false;
			//
			// groupBoxAviso
			//
			groupBoxAviso.Controls.Add(textBoxAviso);
			groupBoxAviso.Controls.Add(buttonAceptar);
			groupBoxAviso.Location = new System.Drawing.Point(8, 0);
			groupBoxAviso.Name = "groupBoxAviso";
			groupBoxAviso.Size = new System.Drawing.Size(176, 125);
			groupBoxAviso.TabIndex = 4;
			groupBoxAviso.TabStop = false;
			//
			// textBoxAviso
			//
			textBoxAviso.BackColor = System.Drawing.SystemColors.Control;
			textBoxAviso.BorderStyle = System.Windows.Forms.BorderStyle.None;
			textBoxAviso.Location = new System.Drawing.Point(8, 32);
			textBoxAviso.Multiline = true;
			textBoxAviso.Name = "textBoxAviso";
			textBoxAviso.ReadOnly = true;
			textBoxAviso.Size = new System.Drawing.Size(160, 56);
			textBoxAviso.TabIndex = 5;
			textBoxAviso.Text = "Aviso";
			//
			// buttonAceptar
			//
			buttonAceptar.Location = new System.Drawing.Point(51, 96);
			buttonAceptar.Name = "buttonAceptar";
			buttonAceptar.TabIndex = 4;
			buttonAceptar.Text = "&Aceptar";
			buttonAceptar.Click += new System.EventHandler(this.buttonAceptar_Click);
			//
			// FormAvisoNoSePuede
			//
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(258, 130);
			Controls.Add(groupBoxAviso);
			Controls.Add(pictureBoxAviso);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormAvisoNoSePuede";
			ShowInTaskbar = false;
			Text = "Aviso";
			groupBoxAviso.ResumeLayout(false);
			ResumeLayout(false);
			}
		//*************************************************************************
		// process the "aceptar" operation
		//*************************************************************************
		private void buttonAceptar_Click(object sender, System.EventArgs e)
			{
			// No DialogResult is assigned before closing, so the form only ends the dialog.
			Close();
			}
		}
	}
