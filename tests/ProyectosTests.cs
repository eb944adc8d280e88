/*
 * Exercises the projects window, which opens from the main menu as an MDI child. Each test seeds
 * rows with SQL and then checks the bound dataset, the edit fields and the database after each
 * handler runs. Dialogs that a handler opens are driven by callbacks queued with Responder before
 * that handler is fired, and several callbacks can act on the same dialog in turn. Escribir is
 * given a button followed by pairs of field names and values. Editing, cancelling and saving all
 * go through the buttonEditar and buttonEliminar handlers, whose effect depends on whether an edit
 * is under way.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	/// <summary>The projects window: list, new, modify, delete, search and a project's tasks.</summary>
	public class ProyectosTests
	{
		/// <summary>
		/// Every seeded project is named "Proyecto " plus its reference, which the search by name
		/// below relies on.
		/// </summary>
		private static void Proyecto(string referencia, string estado, string fecha) =>
			Sql("INSERT INTO PROYECTO (referencia, nombre, fechaAlta, estado) VALUES (@p0, @p1, @p2, @p3)", referencia, "Proyecto " + referencia, fecha, estado);

		private static string[] Referencias(FormProyectos f) =>
			Campo<DataSetProyectos>(f, "dataSetProyectos").PROYECTO.Rows.Cast<DataRow>().Select(r => (string)r["referencia"]).ToArray();

		/// <summary>
		/// Fires the menu handler and then takes the single MDI child, so a call fails if the menu
		/// has opened a second window.
		/// </summary>
		private static FormProyectos Abrir(FormMain principal)
		{
			Pulsar(principal, "menuItemControlProyectos_Click");
			return (FormProyectos)principal.MdiChildren.Single();
		}

		[Fact]
		public void ListaNuevosPrimeroConFiltro() => Ejecutar(() =>
		{
			Proyecto("P1", "abierto", "2026-01-01 00:00:00");
			Proyecto("P2", "finalizado", "2026-02-01 00:00:00");
			Proyecto("P3", "abierto", "2026-03-01 00:00:00");
			FormMain principal = Principal();
			FormProyectos f = Abrir(principal);
			// Opening again must reuse the window already shown; otherwise Single inside Abrir
			// throws.
			Abrir(principal);
			// The starting filter leaves out the finalizado P2 and lists the newest fechaAlta
			// first, so P3 from March comes before P1 from January, and the edit fields follow the
			// first row.
			Assert.Equal(new[] { "P3", "P1" }, Referencias(f));
			Assert.Equal("P3", Campo<TextBox>(f, "tbReferencia").Text);

			// After a reload in the shown window, the grid still follows the row the user moves to.
			ComboBox filtro = Campo<ComboBox>(f, "cbFiltro");
			// As the expected lists show, index 0 lists every state and index 2 lists only
			// finalizado.
			filtro.SelectedIndex = 0;
			Assert.Equal(new[] { "P3", "P2", "P1" }, Referencias(f));
			DataGrid grid = Campo<DataGrid>(f, "dataGridProyectos");
			// Row 2 of P3, P2, P1 is P1, which the reference box must then show.
			grid.CurrentRowIndex = 2;
			Assert.Equal("P1", Campo<TextBox>(f, "tbReferencia").Text);
			filtro.SelectedIndex = 2;
			Assert.Equal(new[] { "P2" }, Referencias(f));
			Invocar(grid, "ResetSelection"); // as a click does, with the row selected before
			Assert.Equal("finalizado", Campo<ComboBox>(f, "cbEstado").Text);
		});

		[Fact]
		public void NuevoProyectoConReferenciaUnica() => Ejecutar(() =>
		{
			Proyecto("P1", "abierto", Hoy);
			FormProyectos f = Abrir(Principal());

			// A reference in use, or a missing name, keeps the dialog open.
			Responder(g => { Escribir("buttonGuardar", "tbReferencia", "P1", "tbNombre", "Otro")(g); Escribir("buttonGuardar", "tbReferencia", "P2", "tbNombre", "")(g); Pulsar("buttonCancelar")(g); });
			// The queued callback makes three attempts on one dialog. P1 is already taken, then an
			// empty name is refused, and then Cancelar closes the dialog, so only the seeded
			// project remains.
			Pulsar(f, "buttonNuevoProyecto_Click");
			Assert.Equal(1, Numero("SELECT COUNT(*) FROM PROYECTO"));

			Responder(Escribir("buttonGuardar", "tbReferencia", "P2", "tbNombre", "Nuevo"));
			Pulsar(f, "buttonNuevoProyecto_Click");
			// A new project saved without choosing a state is stored as abierto and dated today.
			Assert.Equal("abierto", Sql("SELECT estado FROM PROYECTO WHERE referencia='P2'"));
			Assert.Equal(DateTime.Today, Sql("SELECT fechaAlta FROM PROYECTO WHERE referencia='P2'"));
			Assert.Contains("P2", Referencias(f));

			// Under a filter that leaves the new project out, the list stays empty; the state chosen is saved.
			Campo<ComboBox>(f, "cbFiltro").SelectedIndex = 2;
			// With index 2 only finalizado projects show, so the abierto P3 is saved but not
			// listed, while P4, saved as finalizado, is listed.
			Responder(Escribir("buttonGuardar", "tbReferencia", "P3", "tbNombre", "Abierto"));
			Pulsar(f, "buttonNuevoProyecto_Click");
			Assert.Empty(Referencias(f));
			Responder(Escribir("buttonGuardar", "tbReferencia", "P4", "tbNombre", "Cerrado", "cbEstado", "finalizado"));
			Pulsar(f, "buttonNuevoProyecto_Click");
			Assert.Equal(new[] { "P4" }, Referencias(f));
		});

		[Fact]
		public void ModificarYCancelar() => Ejecutar(() =>
		{
			Proyecto("P1", "abierto", Hoy);
			Proyecto("P2", "abierto", Hoy);
			FormProyectos f = Abrir(Principal());
			TextBox nombre = Campo<TextBox>(f, "tbNombre");
			string referencia = Campo<TextBox>(f, "tbReferencia").Text;

			// Cancelar puts back the edited fields, in the form and in the list.
			string original = nombre.Text;
			Pulsar(f, "buttonEditar_Click");
			Assert.False(nombre.ReadOnly);
			nombre.Text = "Sin guardar";
			nombre.DataBindings["Text"].WriteValue(); // as leaving the field does
			Campo<ComboBox>(f, "cbEstado").Text = "finalizado";
			// While an edit is under way this handler cancels instead of deleting, which the count
			// of two projects below confirms.
			Pulsar(f, "buttonEliminar_Click");
			Assert.True(nombre.ReadOnly);
			Assert.Equal(new[] { original, "abierto" }, new[] { nombre.Text, Campo<ComboBox>(f, "cbEstado").Text });
			// The dataset row under the grid's current row must hold the original name as well,
			// not only the text box.
			Assert.Equal(original, Campo<DataSetProyectos>(f, "dataSetProyectos").PROYECTO.Rows[Campo<DataGrid>(f, "dataGridProyectos").CurrentRowIndex]["nombre"]);
			Assert.Equal(2, Numero("SELECT COUNT(*) FROM PROYECTO"));

			// Another project's reference is refused; its own is kept.
			Pulsar(f, "buttonEditar_Click");
			// Picks whichever of P1 and P2 belongs to the other project, since the first row shown
			// decides which project is current.
			Campo<TextBox>(f, "tbReferencia").Text = referencia == "P1" ? "P2" : "P1";
			// The save is refused, so the form stays editable.
			Pulsar(f, "buttonEditar_Click");
			Assert.False(nombre.ReadOnly);
			Campo<TextBox>(f, "tbReferencia").Text = referencia;
			nombre.Text = "Cambiado";
			Pulsar(f, "buttonEditar_Click");
			Assert.True(nombre.ReadOnly);
			Assert.Equal("Cambiado", Sql("SELECT nombre FROM PROYECTO WHERE referencia=@p0", referencia));
		});

		[Fact]
		public void EliminarConTareasYTiempos() => Ejecutar(() =>
		{
			// One project with one task, plus a 30-minute record, so a full delete must clear rows
			// from three tables.
			int tarea = ProyectoConTarea();
			Tiempo(tarea, Hoy, 30);
			FormMain principal = Principal();
			FormProyectos f = Abrir(principal);

			// Refused while one of its tasks is timed.
			principal.activarCronometro(tarea, "T1");
			// While a task of the project is being timed, the delete only shows the Atención
			// message. The stopwatch is stopped afterwards so the later deletes can go ahead.
			Pulsar(f, "buttonEliminar_Click");
			Assert.Equal("Atención", Vistos.Last());
			principal.pararCronometro(false);

			// "No" keeps it.
			Responder(Pulsar("buttonCancelar"));
			Pulsar(f, "buttonEliminar_Click");
			Assert.Equal(1, Numero("SELECT COUNT(*) FROM PROYECTO"));

			Responder(Pulsar("buttonAceptar"));
			Pulsar(f, "buttonEliminar_Click");
			// The sum of the three counts is zero only when the project, its task and its time
			// record are all gone.
			Assert.Equal(0, Numero("SELECT (SELECT COUNT(*) FROM PROYECTO) + (SELECT COUNT(*) FROM TAREA) + (SELECT COUNT(*) FROM TIEMPO)"));
			Assert.Empty(Referencias(f));
			Assert.Equal("", Campo<TextBox>(f, "tbReferencia").Text);

			// A later question closed from its title bar does not take the earlier Sí.
			Proyecto("P2", "abierto", Hoy);
			Campo<ComboBox>(f, "cbFiltro").SelectedIndex = 0;
			// Closing the confirmation from its title bar must count as a No, so P2 survives.
			Responder(g => g.Close());
			Pulsar(f, "buttonEliminar_Click");
			Assert.Equal(1, Numero("SELECT COUNT(*) FROM PROYECTO"));
		});

		[Fact]
		public void BuscarRecorreLasCoincidenciasYVuelveAlPrincipio() => Ejecutar(() =>
		{
			// Listed newest first, the rows are ab2, X1 and AB1 at indexes 0, 1 and 2.
			Proyecto("AB1", "abierto", "2026-01-01 00:00:00");
			Proyecto("X1", "abierto", "2026-02-01 00:00:00");
			Proyecto("ab2", "abierto", "2026-03-01 00:00:00");
			FormProyectos f = Abrir(Principal());
			DataGrid grid = Campo<DataGrid>(f, "dataGridProyectos");
			var filas = new System.Collections.Generic.List<int>();
			Action<Form> buscar = Escribir("btBuscar", "tbCadena", "Ab");
			// Each callback records the row the previous search left current and then searches
			// again; the last callback cancels.
			Responder(buscar, g => { filas.Add(grid.CurrentRowIndex); buscar(g); }, g => { filas.Add(grid.CurrentRowIndex); buscar(g); },
				g => { filas.Add(grid.CurrentRowIndex); Pulsar("btCancelar")(g); });
			Pulsar(f, "menuItemReferencia_Click");
			// Matching ignores case and starts after the current row. From ab2 at row 0 the search
			// finds AB1 at 2, then wraps back to ab2 at 0, then finds AB1 at 2 again.
			Assert.Equal(new[] { 2, 0, 2 }, filas);

			// By name, from the last row found.
			Responder(Escribir("btBuscar", "tbCadena", "proyecto x"), g => { filas.Add(grid.CurrentRowIndex); Pulsar("btCancelar")(g); });
			Pulsar(f, "menuItemNombre_Click");
			// "proyecto x" matches the seeded name "Proyecto X1", at row 1.
			Assert.Equal(1, filas.Last());
		});

		[Fact]
		public void TareasDelProyectoConSuTiempo() => Ejecutar(() =>
		{
			// T1 takes the 2 passed here and T2 is inserted with an estimate of 1, which gives the
			// project 3 hours, or 180 minutes, as the figures below bear out.
			int t1 = ProyectoConTarea("P1", "T1", 2);
			Sql("INSERT INTO TAREA (idProyecto, referencia, nombre, estimacionHoras, fechaAlta) VALUES ((SELECT idProyecto FROM PROYECTO), 'T2', 'Dos', 1, @p0)", Hoy);
			Tiempo(t1, Hoy, 100);
			Tiempo(t1, "2026-01-01 00:00:00", 35);
			FormProyectos f = Abrir(Principal());
			// Running the current-cell handler loads the current project's tasks and totals.
			Pulsar(f, "dataGridProyectos_CurrentCellChanged");

			DataRow[] filas = Campo<DataSetTareasProyecto>(f, "dataSetTareasProyecto").TAREA.Rows.Cast<DataRow>().ToArray();
			// T1's records add up to 100 + 35 = 135 minutes, or 2h 15m. T2 has no records, so its
			// minutes are DBNull, yet its text still reads zero.
			Assert.Equal(new object[] { "T1", 135, " 2h  15m" }, new[] { filas[0]["referencia"], filas[0]["tiempoMinutos"], filas[0]["strTiempo"] });
			Assert.Equal(new object[] { "T2", DBNull.Value, " 0h 0m" }, new[] { filas[1]["referencia"], filas[1]["tiempoMinutos"], filas[1]["strTiempo"] });
			Assert.Equal("2h 15m", Campo<TextBox>(f, "tbTiempoConsumido").Text);
			TextBox restante = Campo<TextBox>(f, "tbTiempoRestante");
			// 180 - 135 leaves 45 minutes, shown in yellow.
			Assert.Equal(new object[] { "0h 45m", Color.Yellow }, new object[] { restante.Text, restante.BackColor });

			Tiempo(t1, "2026-01-02 00:00:00", 60);
			Pulsar(f, "dataGridProyectos_CurrentCellChanged");
			// Another 60 minutes make 195 consumed, and 180 - 195 = -15 shows as -0h 15m in red.
			Assert.Equal(new object[] { "-0h 15m", Color.Red }, new object[] { restante.Text, restante.BackColor });

			Sql("DELETE FROM TIEMPO");
			Tiempo(t1, Hoy, 60);
			Pulsar(f, "dataGridProyectos_CurrentCellChanged");
			// With only 60 minutes logged, 180 - 60 = 120 remain, shown as 2h 0m in GreenYellow.
			Assert.Equal(new object[] { "2h 0m", Color.GreenYellow }, new object[] { restante.Text, restante.BackColor });
		});

		[Fact]
		public void NuevaTareaDelProyecto() => Ejecutar(() =>
		{
			Proyecto("P1", "abierto", Hoy);
			FormProyectos f = Abrir(Principal());

			// The estimate takes digits only, and the reference is required.
			Responder(g =>
			{
				Assert.Equal("P1", Control(g, "tbReferenciaProyecto").Text);
				// Three attempts on one dialog. First "3h" is refused, then the empty reference is
				// refused, and the third attempt saves T1 with the estimate of 3 left from the
				// second attempt.
				Escribir("buttonGuardar", "tbReferenciaTarea", "T1", "tbNombreTarea", "Una", "tbEstimacionHorasTarea", "3h")(g);
				Escribir("buttonGuardar", "tbReferenciaTarea", "", "tbEstimacionHorasTarea", "3")(g);
				Escribir("buttonGuardar", "tbReferenciaTarea", "T1")(g);
			});
			Pulsar(f, "buttonNuevaTarea_Click");
			// The new task belongs to project 1, is abierta and is dated today.
			Assert.Equal(new object[] { 1L, 3L, DateTime.Today, "abierta" }, new[] { Sql("SELECT idProyecto FROM TAREA"), Sql("SELECT estimacionHoras FROM TAREA"),
				Sql("SELECT fechaAlta FROM TAREA"), Sql("SELECT estado FROM TAREA") });
			Assert.Single(Campo<DataSetTareasProyecto>(f, "dataSetTareasProyecto").TAREA.Rows);

			// The state chosen is saved.
			Responder(Escribir("buttonGuardar", "tbReferenciaTarea", "T2", "tbNombreTarea", "Dos", "tbEstimacionHorasTarea", "1", "cbEstadoTarea", "finalizada"));
			Pulsar(f, "buttonNuevaTarea_Click");
			Assert.Equal("finalizada", Sql("SELECT estado FROM TAREA WHERE referencia='T2'"));
		});
	}
}
