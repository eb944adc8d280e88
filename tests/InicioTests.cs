using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	/// <summary>Start, first-start terms, About and exit.</summary>
	public class InicioTests
	{
		private static string Marca => Global.PATHLOG + "elvario." + Environment.UserName.Trim() + ".txt";

		[Fact]
		public void ArrancaConLaFechaDeHoyYLoRegistra() => Ejecutar(() =>
		{
			FormMain principal = Principal();
			Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), Campo<StatusBarPanel>(principal, "statusBarPanelFecha").Text);
			Assert.Contains("Iniciando aplicación", File.ReadAllText(Global.PATHLOG + "elvario.log"));
			Assert.Same(principal, Global.FORMULARIOMDI);
		});

		[Fact]
		public void LasCondicionesSePreguntanSoloLaPrimeraVez() => Ejecutar(() =>
		{
			Principal();
			Assert.True(File.Exists(Marca));
			Principal();
			Assert.Equal(new[] { "Condiciones de uso de ELVARIO" }, Vistos);
		});

		[Fact]
		public void RechazarLasCondicionesTerminaSinMarca() => Ejecutar(() =>
		{
			Responder(Pulsar("buttonRechazar"));
			// Under Mono, Application.Run throws once the main window is closed from its Load:
			// the program has ended either way.
			Record.Exception(() => Invocar(typeof(FormMain), "Main"));
			Assert.Empty(Application.OpenForms);
			Assert.False(File.Exists(Marca));
			Assert.Equal(new[] { "Condiciones de uso de ELVARIO" }, Vistos);

			// The exit leaves a quit message that would end the next dialog: a blank one takes it.
			using (var vacio = new Form()) vacio.ShowDialog();
		});

		[Fact]
		public void ErroresDeConfiguracion() => Ejecutar(() =>
		{
			string mensaje = "";
			Assert.False(Global.erroresConfiguracion(ref mensaje));
			File.Delete(Base);
			Assert.True(Global.erroresConfiguracion(ref mensaje));
			Assert.Contains("No se encuentra fichero de base de datos", mensaje);
			Assert.True(Tarea.dbExisteReferenciaTarea("T1"));
			Assert.False(File.Exists(Base));
			Assert.Equal(new[] { "" }, Vistos);

			// Without the file, the defaults are loaded and said.
			Global.PATHCONFIG = Carpeta + "ninguna/";
			Global.cargarConfiguracion();
			Assert.Equal("Error en carga de configuración", Vistos.Last());
			Assert.Equal("C:\\usr\\bin\\elvario\\data\\", Global.PATHDATABASE);
		});

		[Fact]
		public void ReglasDelFicheroDeConfiguracion() => Ejecutar(() =>
		{
			string carpeta = Carpeta + "cfg/";
			Directory.CreateDirectory(carpeta);
			Directory.CreateDirectory(carpeta + "b/");
			Global.PATHCONFIG = carpeta;

			// A value runs to the last quote of its line.
			File.WriteAllText(carpeta + "elvario.cfg", "PATHHOME = \"/h/\";\nPATHLOG=\"/l/\" ; \"x\";\nPATHDATABASE = \"/d/\";\nPATHBACKUPS = \"/b/\";\n");
			Global.cargarConfiguracion();
			Assert.Equal("/l/\" ; \"x", Global.PATHLOG);
			Assert.Equal("/d/", Global.PATHDATABASE);
			Assert.Empty(Vistos);

			// The file is let go once read, and the database account is read from it.
			File.WriteAllText(carpeta + "elvario.cfg", "PATHHOME = \"/h/\";\nPATHLOG = \"/l/\";\nPATHDATABASE = \"/d/\";\nPATHBACKUPS = \"/b/\";\nDBUSUARIO = \"u\";\nDBCLAVE = \"c\";\n");
			Global.cargarConfiguracion();
			Assert.Equal(new[] { "u", "c" }, new[] { Global.dbUsuario, Global.dbClave });

			// One key missing gives the defaults for all four.
			Global.PATHCONFIG = carpeta + "b/";
			File.WriteAllText(carpeta + "b/elvario.cfg", "PATHHOME = \"/h/\";\nPATHLOG = \"/l/\";\nPATHDATABASE = \"/d/\";\n");
			Global.cargarConfiguracion();
			Assert.Equal("C:\\usr\\bin\\elvario\\", Global.PATHHOME);
			Assert.Equal("C:\\usr\\bin\\elvario\\log\\", Global.PATHLOG);
			Assert.Single(Vistos);
		});

		[Fact]
		public void AcercaDeMuestraNombreYVersion() => Ejecutar(() =>
		{
			FormMain principal = Principal();
			Responder(f =>
			{
				Assert.Equal(Global.STRAPLICACION, Control(f, "labelAplicacion").Text);
				Assert.Equal("Versión 0.1", Control(f, "labelVersion").Text);
				Pulsar("buttonAceptar")(f);
			});
			Pulsar(principal, "menuItemAbout_Click");
			Assert.Equal(new[] { "Condiciones de uso de ELVARIO", "Acerca de ELVARIO" }, Vistos);
		});

		[Fact]
		public void SalirGuardaElCronometro() => Ejecutar(() =>
		{
			int tarea = ProyectoConTarea();
			FormMain principal = Principal();
			principal.activarCronometro(tarea, "T1-Tarea T1");
			Invocar(principal, "timerTarea_Tick", null, EventArgs.Empty);

			// Saying no keeps the window and the stopwatch.
			Responder(Pulsar("buttonCancelar"));
			principal.Close();
			Assert.True(principal.cronometrandoTarea(tarea));

			Responder(Pulsar("buttonAceptar"));
			principal.Close();
			Assert.False(principal.cronometrandoTarea(tarea));
			Assert.True(principal.IsDisposed);
			Assert.Equal(1, Numero("SELECT minutos FROM TIEMPO WHERE idTarea=@p0", tarea));
		});
	}
}
