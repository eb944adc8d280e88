using System.Data;
using System.Windows.Forms;

namespace ELVARIO
{
	/// <summary>
	/// Diálogos y mensajes generales.
	/// </summary>
	public class LibGeneral
	{
		public LibGeneral()
		{}


		/// <summary>
		/// Unbinds a read-only DataGrid from its table before the table is reloaded: Mono's grid,
		/// bound while the first row goes into an emptied list, ignores every later change of
		/// current row. Its rows are unselected first, as Mono's grid keeps the selected row
		/// numbers and fails on a click when they pass the end of the new list.
		/// </summary>
		public static void desligarDataGrid(DataGrid grid)
		{
			for(int i = grid.BindingContext[grid.DataSource, grid.DataMember].Count - 1; i >= 0; i--) grid.UnSelect(i);
			grid.SetDataBinding(null, "");
		}

		/// <summary>
		/// Binds a read-only DataGrid again to its reloaded table. New rows are not allowed, so
		/// that Mono's grid does not edit a row of an empty list when it gets the focus; and the
		/// controls bound to an empty list are blanked, as on Windows, where Mono leaves them
		/// showing the last row.
		/// </summary>
		public static void enlazarDataGrid(DataGrid grid, DataSet ds, string tabla)
		{
			CurrencyManager lista = (CurrencyManager)grid.BindingContext[ds, tabla];
			((DataView)lista.List).AllowNew = false;
			grid.SetDataBinding(ds, tabla);
			if(lista.Count == 0) foreach(Binding b in lista.Bindings) b.Control.Text = "";
		}

		public static void dialogoAviso(IWin32Window ventanaPadre,string mensaje, string titulo)
		{
		FormAvisoNoSePuede	avisoNoSePuede= new FormAvisoNoSePuede();   
			avisoNoSePuede.StartPosition= FormStartPosition.CenterParent;
			avisoNoSePuede.setTextoTitulo(titulo);
			avisoNoSePuede.setTextoAviso(mensaje);
			avisoNoSePuede.ShowDialog( ventanaPadre);
			avisoNoSePuede.Dispose();
		}

		/// <summary>
		/// Returns 1 for Yes and 0 for No; closing the window leaves the No that each dialog starts
		/// with. The dialog is disposed before the result is mapped.
		/// </summary>
		public static int dialogoMensajeSiNo(IWin32Window ventanaPadre,string mensaje,string titulo,string  strAceptar,string strCancelar)
		{
		int	opcion= 2; // Opción por defecto=> 2 cancelar
	    FormDialogoSiNo	dlgSiNo= new FormDialogoSiNo();

			dlgSiNo.StartPosition= FormStartPosition.CenterParent;
			dlgSiNo.setTextoTitulo(titulo);
			dlgSiNo.setTextoAviso( mensaje);
			dlgSiNo.setStrAceptar(strAceptar);
			dlgSiNo.setStrCancelar(strCancelar);
			dlgSiNo.ShowDialog(ventanaPadre);

		DialogResult dlgRes= dlgSiNo.getOpcion();
			    dlgSiNo.Dispose();
			switch(dlgRes)
			{
				case DialogResult.No: opcion=0; break;
				case DialogResult.Yes:opcion=1; break;
			}
			return(opcion);
	    
		}
		public static int dialogoMensajeSiNo(IWin32Window ventanaPadre,string mensaje,string titulo)
		{	
			int resultado = dialogoMensajeSiNo(ventanaPadre,mensaje,titulo,"&Aceptar","&Cancelar");
			return(resultado);
		}

		/// <summary>
		/// Returns 1 for Yes, 0 for No and 2 for Cancel. The Yes button is the default, and the
		/// text is right-aligned.
		/// </summary>
		public static int dialogoMensajeSiNoCancelar(IWin32Window ventanaPadre, string mensaje, string titulo)
		{
			int	opcion= 2; // Opción por defecto=> 2 cancelar
	

			DialogResult dlgRes= MessageBox.Show(ventanaPadre,mensaje,titulo,
			MessageBoxButtons.YesNoCancel,
			MessageBoxIcon.Question,
			MessageBoxDefaultButton.Button1,
			MessageBoxOptions.RightAlign);
			switch(dlgRes)
			{
				case DialogResult.No: opcion=0;break;
				case DialogResult.Yes:opcion=1;break;
				case DialogResult.Cancel:opcion=2;break;
			}
			return(opcion);
	    
		}




		// MOSTRAR UN MENSAJE O AVISO
		public static int messageBoxSiNo(IWin32Window ventanaPadre, string mensaje,string titulo)
		{	int opcion=2;
			DialogResult resultado=MessageBox.Show(ventanaPadre,mensaje,titulo,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);
			switch(resultado)
			{
				case DialogResult.No: opcion=0;break;
				case DialogResult.Yes:opcion=1;break;
			}
			return(opcion);
		}




	}
}
