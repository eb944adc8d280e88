/*
 * Asks for a search string in a small tool window: the constructor empties and selects the text
 * box, the caller may preset the text and the title, and after the dialog closes it reads the
 * trimmed text with getStringBusqueda. Both buttons carry DialogResult.Cancel, so the outcome
 * shows in the string itself: Buscar keeps it, while Cancelar, also reached by Escape through
 * CancelButton, clears it first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace  ELVARIO
	{
	// formulario para introducir una cadena de busqueda
 	public class FormBuscarString : System.Windows.Forms.Form
		{
		private System.Windows.Forms.TextBox tbCadena;          // Required designer variable.
		private System.Windows.Forms.Button btBuscar;
		private System.Windows.Forms.Button btCancelar;
		private System.ComponentModel.Container components = null; //general

		public FormBuscarString()
			{
			InitializeComponent();
			tbCadena.Text="";
			// Select makes the text box the active control, so typing goes there once the dialog
			// is shown.
			tbCadena.Select();
			tbCadena.Focus();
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
		private void InitializeComponent()
			{
			System.Resources.ResourceManager resources = new
				System.Resources.ResourceManager(typeof(FormBuscarString));
			tbCadena = new System.Windows.Forms.TextBox();
			btBuscar = new System.Windows.Forms.Button();
			btCancelar = new System.Windows.Forms.Button();
			SuspendLayout();
			//
			// tbCadena
			//
			tbCadena.Location = new System.Drawing.Point(4, 4);
			tbCadena.Name = "tbCadena";
			tbCadena.Size = new System.Drawing.Size(226, 20);
			tbCadena.TabIndex = 0;
			tbCadena.Text = "";
			//
			// btBuscar
			//
			btBuscar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btBuscar.Image = ((System.Drawing.Image)(resources.GetObject("btBuscar.Image")));
			btBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btBuscar.Location = new System.Drawing.Point(4, 28);
			btBuscar.Name = "btBuscar";
			btBuscar.Size = new System.Drawing.Size(113, 23);
			btBuscar.TabIndex = 1;
			btBuscar.Text = "&Buscar";
			btBuscar.Click += new System.EventHandler(this.btBuscar_Click);
			//
			// btCancelar
			//
			btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btCancelar.Image = ((System.Drawing.Image)(resources.GetObject("btCancelar.Image")));
			btCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btCancelar.Location = new System.Drawing.Point(117, 28);
			btCancelar.Name = "btCancelar";
			btCancelar.Size = new System.Drawing.Size(113, 23);
			btCancelar.TabIndex = 2;
			btCancelar.Text = "&Cancelar";
			btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
			//
			// FormBuscarString
			//
			AcceptButton = this.btBuscar;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = this.btCancelar;
			ClientSize = new System.Drawing.Size(234, 55);
			ControlBox=false;
			Controls.Add(btCancelar);
			Controls.Add(btBuscar);
			Controls.Add(tbCadena);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormBuscarString";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Buscar";
			ResumeLayout(false);
			}
		//*************************************************************************
		// interface accessor: set search string
		// in: string
		//*************************************************************************
		public void setStringBusqueda(string strBusqueda)
			{
			tbCadena.Text=strBusqueda.Trim();
			}
		//*************************************************************************
		// interface accessor: reset search string
		// out: string ("")
		//*************************************************************************
		public void resetStringBusqueda()
			{
			tbCadena.Text="";
			}
		//*************************************************************************
		// interface accessor: get search string
		// out: string (search string)
		//*************************************************************************
		public string getStringBusqueda()
			{
			// Trimming here means " abc " comes back as "abc" and a box holding only spaces as "".
			return(tbCadena.Text.Trim());
			}
		//*************************************************************************
		// interface accessor: set dialog title
		// in: string (title)
		//*************************************************************************
		public void setTituloDialogo(string titulo)
			{
			// A blank or all-space title falls back to "Buscar", so "  " gives "Buscar" and "
			// Nombre " gives "Nombre".
			if(titulo.Trim()=="")
				Text="Buscar";
			else
				Text=titulo.Trim();
			}
		//*************************************************************************
		// process the "aceptar" operation
		//*************************************************************************
		private void btBuscar_Click(object sender, System.EventArgs e)
			{
			Close();
			}

		//*************************************************************************
		// process the "cancelar" operation
		//*************************************************************************
		private void btCancelar_Click(object sender, System.EventArgs e)
			{
			// Must come before Close so that a caller reading getStringBusqueda afterwards sees ""
			// rather than what was typed.
			resetStringBusqueda();
			Close();
			}
		}
	}
