/*
 * Tests the main window's task stopwatch through the Entorno helpers. Each test runs on the UI
 * thread against a fresh database, creates projects and tasks with SQL, and calls the window's
 * handlers by reflection. It then checks the status bar text and the minutes saved in TIEMPO. Time
 * is simulated by calling timerTarea_Tick directly, so the clock never has to advance.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	/// <summary>The stopwatch of the main window.</summary>
	public class CronometroTests
	{
		private static void Minutos(FormMain principal, int n)
		{
			// One call of the tick handler counts as one minute here, so n calls stand for n
			// elapsed minutes.
			for (int i = 0; i < n; i++) Invocar(principal, "timerTarea_Tick", null, EventArgs.Empty);
		}

		private static int Guardado(int tarea) => Numero("SELECT minutos FROM TIEMPO WHERE idTarea=@p0", tarea);

		[Fact]
		public void CronometrarUnaTareaYDetenerlo() => Ejecutar(() =>
		{
			int tarea = ProyectoConTarea();
			FormMain principal = Principal();
			Pulsar(principal, "menuItemControlTareas_Click");
			FormTareas tareas = (FormTareas)principal.MdiChildren.Single();
			StatusBarPanel panel = Campo<StatusBarPanel>(principal, "statusBarPanelCronometro");

			Pulsar(tareas, "buttonCronometrar_Click");
			Assert.Equal("(00:00) Cronómetro activo para tarea #" + tarea + ": T1-Tarea T1", panel.Text);
			Assert.Equal(DateTime.Today, Sql("SELECT fecha FROM TIEMPO WHERE idTarea=@p0", tarea));
			Assert.Equal(0, Guardado(tarea));

			// Saved every Global.MINUTOSACTUALIZARTIEMPO minutes.
			Minutos(principal, 4);
			Assert.Equal(0, Guardado(tarea));
			// Six ticks show 00:06 but store 5: the save happened on the fifth tick, and the sixth
			// minute is not written yet.
			Minutos(principal, 2);
			Assert.Equal("(00:06) Cronómetro activo para tarea #" + tarea + ": T1-Tarea T1", panel.Text);
			Assert.Equal(5, Guardado(tarea));

			// The status bar's menu saves, stops, tells, and refreshes the times shown.
			Pulsar(principal, "menuItemDetenerCronometro_Click");
			// The first title is the terms dialog that Principal accepted on the first start. The
			// second is the stop confirmation, which Entorno closes because no answer was queued.
			Assert.Equal(new[] { "Condiciones de uso de ELVARIO", "Detener cronómetro" }, Vistos);
			Assert.Equal(6, Guardado(tarea));
			Assert.Equal("(00:00) Cronómetro de tareas detenido", panel.Text);
			// The open FormTareas dataset now holds 6 as well, showing that stopping also
			// refreshed the times on display.
			Assert.Equal(6, Campo<DataSetTiempos>(tareas, "dataSetTiempos").TIEMPO.Rows[0]["minutos"]);
		});

		[Fact]
		public void UnRegistroPorDiaCambioDeTareaYParada() => Ejecutar(() =>
		{
			int t1 = ProyectoConTarea("P1", "T1");
			int t2 = ProyectoConTarea("P2", "T2");
			FormMain principal = Principal();

			principal.activarCronometro(t1, "T1");
			Minutos(principal, 3);
			principal.pararCronometro(false);
			Assert.Equal(3, Guardado(t1));

			// A new start on the same day goes on from today's total, in the same record.
			principal.activarCronometro(t1, "T1");
			Minutos(principal, 1);
			// Starting the same task again keeps counting in today's row: one tick before and one
			// after show 00:02, and TIEMPO still holds a single row.
			principal.activarCronometro(t1, "T1");
			Minutos(principal, 1);
			Assert.StartsWith("(00:02)", Campo<StatusBarPanel>(principal, "statusBarPanelCronometro").Text);
			Assert.Equal(1, Numero("SELECT COUNT(*) FROM TIEMPO WHERE idTarea=@p0", t1));

			// Switching task saves the previous one.
			principal.activarCronometro(t2, "T2");
			// 5 is the 3 minutes saved by the first stop plus the 2 ticks of the second run,
			// written when the stopwatch switched to t2.
			Assert.Equal(5, Guardado(t1));
			Assert.True(principal.cronometrandoTarea(t2));
			Assert.False(principal.cronometrandoTarea(t1));
			Assert.True(principal.cronometrandoProyecto(Numero("SELECT idProyecto FROM TAREA WHERE idTarea=@p0", t2)));

			Minutos(principal, 2);
			Pulsar(principal, "menuItemCronometroStop_Click");
			Assert.Equal(2, Guardado(t2));
			Assert.False(principal.cronometrandoTarea(t2));
			Assert.Equal("Detener cronómetro", Vistos.Last());
		});
	}
}
