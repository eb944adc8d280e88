/*
 * Exercises the tasks window, which opens from the main menu, checking its bound datasets, its
 * edit fields and the database after each handler. Dialogs are driven by callbacks queued with
 * Responder before the handler that opens them. Moving between rows brings up the task's project
 * and its time records. The last two tests check the dialog that adds time to or takes time off
 * one day, first through the tasks window and then on its own with the day's totals set by hand.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	/// <summary>The tasks window: list, modify, delete, search, a task's times and their adjustment.</summary>
	public class TareasTests
	{
		/// <summary>
		/// Yesterday as stored date text, the form the seeded time records use.
		/// </summary>
		private static string Ayer => DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd 00:00:00");

		/// <summary>
		/// Two clicks followed by taking the single MDI child check that the second click reuses
		/// the window already open.
		/// </summary>
		private static FormTareas Abrir(FormMain principal)
		{
			Pulsar(principal, "menuItemControlTareas_Click");
			Pulsar(principal, "menuItemControlTareas_Click");
			return (FormTareas)principal.MdiChildren.Single();
		}

		private static string[] Columna(DataTable tabla, string columna) => tabla.Rows.Cast<DataRow>().Select(r => r[columna].ToString()).ToArray();

		[Fact]
		public void ListaConSuProyectoYFiltro() => Ejecutar(() =>
		{
			Tiempo(ProyectoConTarea("P1", "T1"), Hoy, 30);
			ProyectoConTarea("P2", "T2");
			// With T1 finalizada, the starting filter lists only the open T2.
			Sql("UPDATE TAREA SET estado='finalizada' WHERE referencia='T1'");
			FormTareas f = Abrir(Principal());
			DataTable tareas = Campo<DataSetTareas>(f, "dataSetTareas").TAREA;
			Assert.Equal(new[] { "T2" }, Columna(tareas, "referencia"));

			Campo<ComboBox>(f, "cbFiltro").SelectedIndex = 0;
			// Index 0 lists every task, with P2's task first, and the label shows the current
			// row's project id.
			Assert.Equal(new[] { "P2", "P1" }, Columna(tareas, "pReferencia"));
			Assert.Equal("P2", Campo<TextBox>(f, "tbReferencia").Text);
			Assert.Equal(Numero("SELECT idProyecto FROM PROYECTO WHERE referencia='P2'").ToString(), Campo<Label>(f, "pIdProyecto").Text);

			// After the reload, moving to another row shows its task, its project and its times.
			Campo<DataGrid>(f, "dataGridTareas").CurrentRowIndex = 1;
			Assert.Equal(new[] { "T1", "P1" }, new[] { Campo<TextBox>(f, "tbReferenciaTarea").Text, Campo<TextBox>(f, "tbReferencia").Text });
			// T1's single time record is the 30 minutes logged at the start.
			Assert.Single(Campo<DataSetTiempos>(f, "dataSetTiempos").TIEMPO.Rows);
		});

		[Fact]
		public void ModificarYCancelar() => Ejecutar(() =>
		{
			ProyectoConTarea("P1", "T1");
			ProyectoConTarea("P2", "T2");
			FormTareas f = Abrir(Principal());
			DataGrid grid = Campo<DataGrid>(f, "dataGridTareas");
			TextBox nombre = Campo<TextBox>(f, "tbNombreTarea");
			// Row 1 is T1 of P1, which is idTarea 1 in the checks below.
			grid.CurrentRowIndex = 1;

			// Cancelar puts back every edited field, the date and state too, in the form and in the list.
			DateTimePicker fecha = Campo<DateTimePicker>(f, "dtpFechaAltaTarea");
			ComboBox estado = Campo<ComboBox>(f, "cbEstadoTarea");
			Pulsar(f, "buttonEditar_Click");
			// Replacing the selection sets the text the way typing does.
			nombre.SelectAll();
			nombre.SelectedText = "Tecleado";
			fecha.Value = new DateTime(2020, 1, 1);
			fecha.DataBindings["Text"].WriteValue(); // as leaving the field does
			estado.Text = "finalizada";
			// While an edit is under way this handler cancels: the name, read-only state, date and
			// state are all restored, and so is the date in the list's row.
			Pulsar(f, "buttonEliminar_Click");
			Assert.Equal(new object[] { "Tarea T1", true, DateTime.Today, "abierta" }, new object[] { nombre.Text, nombre.ReadOnly, fecha.Value.Date, estado.Text });
			Assert.Equal(DateTime.Today, Campo<DataSetTareas>(f, "dataSetTareas").TAREA.Rows[1]["fechaAlta"]);

			// The estimate takes digits only.
			Pulsar(f, "buttonEditar_Click");
			nombre.Text = "Cambiada";
			// A letter breaks the digits-only rule, so the save is refused and the form stays
			// editable.
			Campo<TextBox>(f, "tbEstimacionHorasTarea").Text = "x";
			Pulsar(f, "buttonEditar_Click");
			Assert.False(nombre.ReadOnly);
			Campo<TextBox>(f, "tbEstimacionHorasTarea").Text = "7";
			Pulsar(f, "buttonEditar_Click");
			Assert.True(nombre.ReadOnly);
			// The save leaves the task's project id unchanged.
			Assert.Equal(new object[] { "Cambiada", 7L, 1L }, new[] { Sql("SELECT nombre FROM TAREA WHERE idTarea=1"), Sql("SELECT estimacionHoras FROM TAREA WHERE idTarea=1"), Sql("SELECT idProyecto FROM TAREA WHERE idTarea=1") });

			// A task loaded from the database saves back as it was.
			var tarea = new Tarea();
			// Loading task 1 and updating it unchanged must leave every column as the form saved
			// it.
			tarea.dbObtenerTarea(1);
			tarea.dbActualizarTarea(1);
			Assert.Equal(new object[] { "T1", "Cambiada", 7L, DateTime.Today, "abierta" }, new[] { Sql("SELECT referencia FROM TAREA WHERE idTarea=1"),
				Sql("SELECT nombre FROM TAREA WHERE idTarea=1"), Sql("SELECT estimacionHoras FROM TAREA WHERE idTarea=1"), Sql("SELECT fechaAlta FROM TAREA WHERE idTarea=1"), Sql("SELECT estado FROM TAREA WHERE idTarea=1") });

			// The reloaded list keeps the saved task, and still follows the rows.
			Assert.Equal("T1", Campo<TextBox>(f, "tbReferenciaTarea").Text);
			// Row 0 of the reloaded list is T2.
			grid.CurrentRowIndex = 0;
			Assert.Equal("T2", Campo<TextBox>(f, "tbReferenciaTarea").Text);
		});

		[Fact]
		public void EliminarConSusTiempos() => Ejecutar(() =>
		{
			int tarea = ProyectoConTarea();
			Tiempo(tarea, Ayer, 30);
			FormMain principal = Principal();
			FormTareas f = Abrir(principal);

			// With the task timed, the delete only shows Atención. The count of 2 covers the
			// inserted record and the one present once the stopwatch has started, and neither is
			// removed.
			principal.activarCronometro(tarea, "T1");
			Pulsar(f, "buttonEliminar_Click");
			Assert.Equal("Atención", Vistos.Last());
			Assert.Equal(2, Numero("SELECT COUNT(*) FROM TIEMPO"));
			principal.pararCronometro(false);

			Responder(Pulsar("buttonAceptar"));
			Pulsar(f, "buttonEliminar_Click");
			// Accepting removes the task and its records but keeps its project.
			Assert.Equal(0, Numero("SELECT (SELECT COUNT(*) FROM TAREA) + (SELECT COUNT(*) FROM TIEMPO)"));
			Assert.Equal(1, Numero("SELECT COUNT(*) FROM PROYECTO"));
		});

		[Fact]
		public void BuscarRecorreLasCoincidencias() => Ejecutar(() =>
		{
			// All three tasks share P1, and they are listed as ab2, X1 and AB1 at rows 0, 1 and 2.
			ProyectoConTarea("P1", "AB1");
			ProyectoConTarea("P1", "X1");
			ProyectoConTarea("P1", "ab2");
			FormTareas f = Abrir(Principal());
			DataGrid grid = Campo<DataGrid>(f, "dataGridTareas");
			var filas = new System.Collections.Generic.List<int>();
			Action<Form> buscar = Escribir("btBuscar", "tbCadena", "ab");
			Responder(buscar, g => { filas.Add(grid.CurrentRowIndex); buscar(g); }, g => { filas.Add(grid.CurrentRowIndex); Pulsar("btCancelar")(g); });
			Pulsar(f, "menuItemReferencia_Click");
			// From ab2 at row 0, the case-blind search for "ab" moves to AB1 at 2 and then wraps
			// back to row 0.
			Assert.Equal(new[] { 2, 0 }, filas);

			// "tarea x" matches the name "Tarea X1" at row 1.
			Responder(Escribir("btBuscar", "tbCadena", "tarea x"), g => { filas.Add(grid.CurrentRowIndex); Pulsar("btCancelar")(g); });
			Pulsar(f, "menuItemNombre_Click");
			Assert.Equal(1, filas.Last());
		});

		[Fact]
		public void TiemposDeLaTarea() => Ejecutar(() =>
		{
			// An estimate of 1 hour, or 60 minutes, set against 100 minutes yesterday and 5 today.
			int tarea = ProyectoConTarea("P1", "T1", 1);
			Tiempo(tarea, Ayer, 100);
			Tiempo(tarea, Hoy, 5);
			FormTareas f = Abrir(Principal());
			Pulsar(f, "dataGridTareas_CurrentCellChanged");
			DataTable tiempos = Campo<DataSetTiempos>(f, "dataSetTiempos").TIEMPO;
			// Records list newest first. 5 + 100 = 105 minutes make 1h 45m, and 60 - 105 = -45
			// gives -0h 45m.
			Assert.Equal(new[] { " 0h  5m", " 1h  40m" }, Columna(tiempos, "strTiempo"));
			Assert.Equal(DateTime.Today, tiempos.Rows[0]["fecha"]);
			Assert.Equal("1h 45m", Campo<TextBox>(f, "tbConsumido").Text);
			Assert.Equal("-0h 45m", Campo<TextBox>(f, "tbRestante").Text);

			// A record added outside the window shows up only after buttonReload runs.
			Tiempo(tarea, "2026-01-01 00:00:00", 1);
			Pulsar(f, "buttonReload_Click");
			Assert.Equal(3, tiempos.Rows.Count);
		});

		[Fact]
		public void AjustarElTiempoDeUnDia() => Ejecutar(() =>
		{
			int tarea = ProyectoConTarea();
			Tiempo(tarea, Hoy, 30);
			FormMain principal = Principal();
			FormTareas f = Abrir(principal);
			// Shows the second tab and lets pending window messages run before the row handler is
			// fired.
			Campo<TabControl>(f, "tabControlTareas").SelectedIndex = 1;
			Application.DoEvents();
			Pulsar(f, "dataGridTareas_CurrentCellChanged");

			// Today's record is refused while the task is timed.
			principal.activarCronometro(tarea, "T1");
			// Today's record of a timed task cannot be adjusted, so only Atención is shown.
			Pulsar(f, "buttonAjustar_Click");
			Assert.Equal("Atención", Vistos.Last());
			principal.pararCronometro(false);

			Responder(g =>
			{
				Assert.Equal("(Pr:P1) T1-Tarea T1", Control(g, "textBoxTarea").Text);
				// Adding 1 hour to today's 30 minutes gives 90, which is saved and shown in the
				// list.
				Escribir("buttonAceptar", "comboBoxOperacion", "Sumar", "comboBoxUnidades", "horas", "textBoxTiempo", "1")(g);
			});
			Pulsar(f, "buttonAjustar_Click");
			Assert.Equal(90, Numero("SELECT minutos FROM TIEMPO"));
			Assert.Equal("90", Columna(Campo<DataSetTiempos>(f, "dataSetTiempos").TIEMPO, "minutos")[0]);
		});

		[Fact]
		public void ReglasDelAjuste() => Ejecutar(() =>
		{
			// The form is set up by hand: its date, a day total of 1400 minutes, then
			// inicializarFormulario before it is shown.
			var f = new FormEdicionTiempo();
			f.setFecha(DateTime.Today);
			f.setNMinutosTotalesDia(1400);
			f.inicializarFormulario();
			f.Show();
			// Sets the task's minutes for the day and the three inputs, then runs the private
			// check. The returned flag must agree with the error provider's text; on success the
			// helper returns the adjusted task minutes.
			string Ajustar(int tareaDia, string operacion, string unidades, string valor)
			{
				f.setNMinutosTareaDia(tareaDia);
				Campo<ComboBox>(f, "comboBoxOperacion").Text = operacion;
				Campo<ComboBox>(f, "comboBoxUnidades").Text = unidades;
				Campo<TextBox>(f, "textBoxTiempo").Text = valor;
				bool errores = (bool)Invocar(f, "erroresFormulario");
				string error = Campo<ErrorProvider>(f, "errorProviderTiempo").GetError(Campo<TextBox>(f, "textBoxTiempo"));
				Assert.Equal(errores, error != "");
				return errores ? error : Campo<int>(f, "nMinutosTareaDia").ToString();
			}

			Assert.Equal("Es obligatorio introducir el tiempo de ajuste", Ajustar(60, "Sumar", "minutos", " "));
			Assert.Equal("El valor del tiempo de ajuste sólo puede contener dígitos", Ajustar(60, "Sumar", "minutos", "1,5"));
			// A day has 1440 minutes, so 1441 minutes and 25 hours are both refused.
			Assert.Equal("El tiempo de ajuste no puede ser mayor que 24 horas", Ajustar(60, "Restar", "minutos", "1441"));
			Assert.Equal("El tiempo de ajuste no puede ser mayor que 24 horas", Ajustar(60, "Restar", "horas", "25"));
			// 1400 + 41 = 1441 is more than a day. The next case, 1400 + 40 = 1440, fits, and the
			// task goes from 60 to 100.
			Assert.Equal("El tiempo total diario no puede ser mayor que 24 horas", Ajustar(60, "Sumar", "minutos", "41"));
			Assert.Equal("100", Ajustar(60, "Sumar", "minutos", "40"));
			// 60 - 120 goes negative, 60 - 60 gives 0, and 60 - 30 gives 30.
			Assert.Equal("El tiempo de una tarea no puede ser negativo", Ajustar(60, "Restar", "horas", "2"));
			Assert.Equal("0", Ajustar(60, "Restar", "horas", "1"));
			Assert.Equal("30", Ajustar(60, "Restar", "minutos", "30"));

			f.setNMinutosTotalesDia(100);
			// With the day total at 100, taking 120 off the task's 120 leaves the task at 0 but
			// the day at -20. Adding 23 hours to the day gives 100 + 1380 = 1480, over 1440.
			Assert.Equal("El tiempo total diario no puede ser negativo", Ajustar(120, "Restar", "horas", "2"));
			Assert.Equal("El tiempo total diario no puede ser mayor que 24 horas", Ajustar(0, "Sumar", "horas", "23"));
		});
	}
}
