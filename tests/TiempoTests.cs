/*
 * Exercises Tiempo's database calls against task time rows seeded through the Entorno helpers,
 * with each test run inside Ejecutar. The first test seeds minutes on three days for one task and
 * on one day for a second task. It then checks range sums, adding minutes, deleting by day and by
 * task, and existence. The second test checks that lookups with no matching rows give zero or
 * false, and that a non-numeric task id makes the calls return false.
 */
using System;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	/// <summary>Tiempo's calls on the database.</summary>
	public class TiempoTests
	{
		private static readonly DateTime Dia1 = new DateTime(2026, 1, 1), Dia2 = new DateTime(2026, 1, 2), Dia3 = new DateTime(2026, 1, 3);

		[Fact]
		public void ObtenerEliminarYComprobarTiemposDeUnaTarea() => Ejecutar(() =>
		{
			int t1 = ProyectoConTarea("P1", "T1"), t2 = ProyectoConTarea("P2", "T2");
			Tiempo(t1, "2026-01-01 00:00:00", 10);
			Tiempo(t1, "2026-01-02 00:00:00", 20);
			Tiempo(t1, "2026-01-03 00:00:00", 40);
			Tiempo(t2, "2026-01-02 00:00:00", 80);
			int minutos = 0;
			bool existe = false;

			// The range from 18:00 on day 2 to midnight on day 3 gives 60, which is t1's 20 and 40
			// rows. So the day-2 row matches despite its earlier hour, and the row at the end
			// bound is included.
			Assert.True(ELVARIO.Tiempo.dbObtenerTiempoTarea(t1.ToString(), Dia2.AddHours(18), Dia3, ref minutos));
			Assert.Equal(60, minutos);
			// Adding 5 to t2's day-2 row turns its 80 into 85.
			Assert.True(ELVARIO.Tiempo.dbSumarTiempoTarea(t2.ToString(), Dia2, 5));
			Assert.Equal(85, Numero("SELECT minutos FROM TIEMPO WHERE idTarea=@p0", t2));

			// Deleting at 09:00 on day 2 removes t1's day-2 row of 20, leaving 10 + 40 = 50.
			Assert.True(ELVARIO.Tiempo.dbEliminarTiempoTarea(t1.ToString(), Dia2.AddHours(9)));
			Assert.Equal(50, Numero("SELECT SUM(minutos) FROM TIEMPO WHERE idTarea=@p0", t1));
			Assert.True(ELVARIO.Tiempo.dbExisteTiempoTarea(t1.ToString(), ref existe));
			Assert.True(existe);

			Assert.True(ELVARIO.Tiempo.dbEliminarTiempoTarea(t1.ToString()));
			Assert.True(ELVARIO.Tiempo.dbExisteTiempoTarea(t1.ToString(), ref existe));
			Assert.False(existe);
			// Only t2's row is left once all of t1's rows are deleted.
			Assert.Equal(1, Numero("SELECT COUNT(*) FROM TIEMPO"));
		});

		[Fact]
		public void FilasQueFaltanYTareaErronea() => Ejecutar(() =>
		{
			int tarea = ProyectoConTarea();
			// The starting values -1 and true show that the calls overwrite them with 0 and false
			// when no rows match.
			int minutos = -1;
			bool existe = true;
			Assert.True(ELVARIO.Tiempo.dbObtenerTiempoTarea(tarea.ToString(), Dia1, Dia3, ref minutos));
			Assert.Equal(0, minutos);
			minutos = -1;
			Assert.True(ELVARIO.Tiempo.dbObtenerTiempoTarea(tarea.ToString(), ref minutos));
			Assert.Equal(0, minutos);
			minutos = -1;
			Assert.True(ELVARIO.Tiempo.dbObtenerTiempoFecha(Dia1, ref minutos));
			Assert.Equal(0, minutos);
			Assert.True(ELVARIO.Tiempo.dbExisteTiempoTarea(tarea.ToString(), Dia1, ref existe));
			Assert.False(existe);
			// Updating a row that doesn't exist still returns true, but nothing is inserted.
			Assert.True(ELVARIO.Tiempo.dbActualizarTiempoTarea(tarea.ToString(), Dia1, 5));
			Assert.Equal(0, Numero("SELECT COUNT(*) FROM TIEMPO"));

			// A task id that isn't a number is reported, and nothing is written.
			Assert.False(ELVARIO.Tiempo.dbInsertarTiempoTarea("x", Dia1, 5));
			Assert.False(ELVARIO.Tiempo.dbObtenerTiempoTarea("x", Dia1, Dia3, ref minutos));
			Assert.False(ELVARIO.Tiempo.dbEliminarTiempoTarea("x"));
			Assert.False(ELVARIO.Tiempo.dbEliminarTiempoTarea("x", Dia1));
			Assert.False(ELVARIO.Tiempo.dbExisteTiempoTarea("x", ref existe));
			// The count of 5 matches the five calls made with "x" above.
			Assert.Equal(5, Vistos.Count);
			Assert.Equal(0, Numero("SELECT COUNT(*) FROM TIEMPO"));
		});
	}
}
