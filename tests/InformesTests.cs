/*
 * Drives two reports from the main window and checks what they produce. The daily activity
 * calendar is checked through its dataset and grid caption while a queued callback works the open
 * dialog. The CSV export is driven by two queued callbacks, one filling the period dialog and one
 * the save dialog, and the written file is then read back. Each test seeds tasks and minute
 * records first and queues its callbacks with Responder before firing the menu handler that opens
 * the dialog they act on.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	/// <summary>The daily activity calendar and the CSV report.</summary>
	public class InformesTests
	{
		private static DateTime Ayer => DateTime.Today.AddDays(-1);

		/// <summary>
		/// Flattens a control tree depth first, each control ahead of its own children, so controls
		/// nested inside a dialog's panels can be found by type and text.
		/// </summary>
		private static Control[] Descendientes(Control c) => c.Controls.Cast<Control>().SelectMany(h => new[] { h }.Concat(Descendientes(h))).ToArray();

		[Fact]
		public void CalendarioDeActividades() => Ejecutar(() =>
		{
			int t1 = ProyectoConTarea("P1", "T1");
			int t2 = ProyectoConTarea("P2", "T2");
			Tiempo(t1, Hoy, 35);
			Tiempo(t2, Hoy, 100);
			// Yesterday's 20 minutes go to T2 only, so selecting yesterday later must list P2
			// alone.
			Tiempo(t2, Ayer.ToString("yyyy-MM-dd 00:00:00"), 20);
			FormMain principal = Principal();
			Responder(g =>
			{
				var actividades = Campo<DataSetActividades>(g, "dataSetActividades").TIEMPO;
				DataGrid grid = Campo<DataGrid>(g, "dataGridActividades");
				// Today T2 has 100 minutes and T1 has 35, so T2 is expected first; 100 + 35 = 135
				// minutes gives the caption's 2h 15m.
				Assert.Equal(new[] { "T2", "T1" }, actividades.Rows.Cast<System.Data.DataRow>().Select(r => r["tReferencia"]).ToArray());
				Assert.Equal(new[] { " 1h  40m", " 0h  35m" }, actividades.Rows.Cast<System.Data.DataRow>().Select(r => r["strTiempo"]).ToArray());
				Assert.EndsWith("Tiempo registrado: 2h 15m)", grid.CaptionText);

				// A day with no records, then days with records, each reloading the focused list.
				DateTime vacio = Ayer.AddDays(-1);
				// The day before yesterday has no records for any task.
				Invocar(g, "monthCalendarActividades_DateSelected", null, new DateRangeEventArgs(vacio, vacio));
				Assert.Empty(actividades.Rows);
				Assert.EndsWith("Tiempo registrado: 0h 0m)", grid.CaptionText);
				Invocar(g, "monthCalendarActividades_DateSelected", null, new DateRangeEventArgs(Ayer, Ayer));
				Assert.Equal("P2", actividades.Rows.Cast<System.Data.DataRow>().Single()["pReferencia"]);
				Assert.Equal("Registro de tiempos consumidos (" + Ayer.ToString("dd/MM/yyyy") + " - Tiempo registrado: 0h 20m)", grid.CaptionText);
				Invocar(g, "monthCalendarActividades_DateSelected", null, new DateRangeEventArgs(DateTime.Today, DateTime.Today));
				// Moving to row 1 after the reloads checks that the grid is still bound to the
				// reloaded list.
				grid.CurrentRowIndex = 1;
				Assert.Equal(1, grid.CurrentRowIndex);
				Pulsar("buttonAceptar")(g);
			});
			Pulsar(principal, "menuItemRegistroDiarioActividades_Click");
			Assert.Equal("Calendario de actividades", Vistos.Last());
		});

		[Fact]
		public void InformeCsvDelPeriodoConCamposEntrecomillados() => Ejecutar(() =>
		{
			// The semicolon in the project reference is the CSV separator and the task reference
			// holds a double quote, so both fields must come out quoted, with the inner quote
			// doubled.
			int tarea = ProyectoConTarea("P;1", "T\"1");
			Tiempo(tarea, Hoy, 135);
			Tiempo(tarea, Ayer.ToString("yyyy-MM-dd 00:00:00"), 10);
			// Two days back lies before the start date chosen in the dialog, so its 5 minutes must
			// not reach the file.
			Tiempo(tarea, Ayer.AddDays(-1).ToString("yyyy-MM-dd 00:00:00"), 5);
			string fichero = Carpeta + "informe.csv";
			FormMain principal = Principal();
			Responder(g =>
			{
				Campo<DateTimePicker>(g, "dtpDesde").Value = Ayer;
				Campo<ComboBox>(g, "cbCodificacion").Text = "UTF-8";
				Pulsar("btAceptar")(g);
			}, g =>
			{
				// The save dialog's controls have no names to look up, so the file name box is
				// found as the combo whose text ends in .csv and the button by its caption.
				Descendientes(g).OfType<ComboBox>().First(c => c.Text.EndsWith(".csv")).Text = fichero;
				Descendientes(g).OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
			});
			Pulsar(principal, "menuItemFicheroCSV_Click");

			// Rows run from the oldest date up and every line ends with a separator. The 135
			// minutes show as 2h 15m, and the file is read as UTF-8, the encoding chosen in the
			// dialog.
			Assert.Equal(new[]
			{
				"Fecha;Ref.Proyecto;Nombre de proyecto;Ref.Tarea;Nombre de tarea;Tiempo empleado;(minutos);",
				Ayer.ToString("dd/MM/yyyy") + ";\"P;1\";\"Proyecto P;1\";\"T\"\"1\";\"Tarea T\"\"1\";0h 10m;10;",
				DateTime.Today.ToString("dd/MM/yyyy") + ";\"P;1\";\"Proyecto P;1\";\"T\"\"1\";\"Tarea T\"\"1\";2h 15m;135;",
			}, File.ReadAllLines(fichero, Encoding.UTF8));
		});
	}
}
