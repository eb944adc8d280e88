/*
 * Shows a fixed dialog with the application's logo, name, version and revision. The constructor
 * reads all of these from Global once InitializeComponent has built the controls, and Aceptar,
 * which is also the AcceptButton, closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ELVARIO
{
	/// <summary>
	/// Diálogo "Acerca de": logotipo, nombre, versión y revisión de la aplicación.
	/// </summary>
	public class FormAbout : Form
	{
		private System.Windows.Forms.PictureBox pictureBoxLogotipo;
		private System.Windows.Forms.Label labelAplicacion;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelRevision;
		private System.Windows.Forms.Button buttonAceptar;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// El logotipo sólo existe si Global.cargarConfiguracion encontró su fichero
			if (Global.logotipo != null)
				this.pictureBoxLogotipo.Image = Global.logotipo;
			// These assignments rely on InitializeComponent having created the labels first;
			// moving them above that call would throw a NullReferenceException.
			this.labelAplicacion.Text = Global.STRAPLICACION;
			// With VERSIONBETA set, the label reads "Versión " + VERSION + " beta"; otherwise the
			// suffix is the empty string.
			this.labelVersion.Text = "Versión " + Global.VERSION + (Global.VERSIONBETA ? " beta" : "");
			this.labelRevision.Text = "Revisión " + Global.STRREVISION;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAbout));
			this.pictureBoxLogotipo = new System.Windows.Forms.PictureBox();
			this.labelAplicacion = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelRevision = new System.Windows.Forms.Label();
			this.buttonAceptar = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBoxLogotipo
			// 
			this.pictureBoxLogotipo.Location = new System.Drawing.Point(8, 8);
			this.pictureBoxLogotipo.Name = "pictureBoxLogotipo";
			this.pictureBoxLogotipo.Size = new System.Drawing.Size(125, 120);
			this.pictureBoxLogotipo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxLogotipo.TabIndex = 0;
			this.pictureBoxLogotipo.TabStop = false;
			// 
			// labelAplicacion
			// 
			this.labelAplicacion.Location = new System.Drawing.Point(142, 8);
			this.labelAplicacion.Name = "labelAplicacion";
			this.labelAplicacion.Size = new System.Drawing.Size(200, 40);
			this.labelAplicacion.TabIndex = 1;
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(142, 52);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(200, 16);
			this.labelVersion.TabIndex = 2;
			// 
			// labelRevision
			// 
			this.labelRevision.Location = new System.Drawing.Point(142, 72);
			this.labelRevision.Name = "labelRevision";
			this.labelRevision.Size = new System.Drawing.Size(200, 28);
			this.labelRevision.TabIndex = 3;
			// 
			// buttonAceptar
			// 
			this.buttonAceptar.Location = new System.Drawing.Point(204, 104);
			this.buttonAceptar.Name = "buttonAceptar";
			this.buttonAceptar.TabIndex = 4;
			this.buttonAceptar.Text = "&Aceptar";
			this.buttonAceptar.Click += new System.EventHandler(this.buttonAceptar_Click);
			// 
			// FormAbout
			// 
			this.AcceptButton = this.buttonAceptar;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(350, 136);
			this.Controls.Add(this.pictureBoxLogotipo);
			this.Controls.Add(this.labelAplicacion);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelRevision);
			this.Controls.Add(this.buttonAceptar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Acerca de ELVARIO";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonAceptar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
