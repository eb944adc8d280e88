/*
 * Calls the validation and text helpers directly and checks both the boolean each returns and the
 * message each leaves in its ref error argument. The reference checks look for clashes with seeded
 * rows, so they run after a project and a task are inserted.
 */
using System;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	/// <summary>Validador, LibString and LibFechas, which the forms rest on.</summary>
	public class ReglasTests
	{
		[Fact]
		public void ReferenciasObligatoriasYUnicas() => Ejecutar(() =>
		{
			int tarea = ProyectoConTarea("P1", "T1");
			int proyecto = Numero("SELECT idProyecto FROM PROYECTO");
			string error = "";

			// A blank reference is refused as missing, and " P1 " is trimmed before it clashes
			// with the seeded P1.
			Assert.False(Validador.testReferenciaProyecto(ref error, 0, " ", true, true));
			Assert.Equal("La referencia es obligatoria", error);
			Assert.False(Validador.testReferenciaProyecto(ref error, 0, " P1 ", true, true));
			Assert.Equal("La referencia 'P1' ya existe", error);
			Assert.True(Validador.testReferenciaProyecto(ref error, 0, "P2", true, true));
			// With false and the project's own id, its existing reference passes, while any other
			// id gets the message about another project.
			Assert.True(Validador.testReferenciaProyecto(ref error, proyecto, "P1", false, true));
			Assert.False(Validador.testReferenciaProyecto(ref error, proyecto + 1, "P1", false, true));
			Assert.Equal("La referencia 'P1' ya existe para otro proyecto", error);

			Assert.False(Validador.testReferenciaTarea(ref error, 0, "T1", true, true));
			Assert.True(Validador.testReferenciaTarea(ref error, tarea, "T1", false, true));
			Assert.False(Validador.testReferenciaTarea(ref error, tarea + 1, "T1", false, true));
			Assert.Equal("La referencia 'T1' ya existe para otra tarea", error);
		});

		[Fact]
		public void CamposObligatoriosYDigitos()
		{
			string error = "";
			Assert.False(Validador.testNombre(ref error, "  ", true, "tarea"));
			Assert.Equal("El nombre de tarea es obligatorio", error);
			Assert.True(Validador.testNombre(ref error, "", false, "tarea"));
			Assert.False(Validador.testId(ref error, "", true, "tarea"));
			Assert.False(Validador.testEstado(ref error, "", true));

			// Spaces around the value are allowed, but a minus sign, an inner space or a decimal
			// point each break the digits-only rule.
			Assert.True(Validador.testValorNumericoA(ref error, " 12 ", true, "estimación"));
			Assert.True(Validador.testValorNumericoA(ref error, "", false, "estimación"));
			Assert.False(Validador.testValorNumericoA(ref error, "", true, "estimación"));
			Assert.Equal("La estimación es obligatoria", error);
			foreach (string valor in new[] { "-1", "1 2", "1.5" })
			{
				Assert.False(Validador.testValorNumericoA(ref error, valor, true, "estimación"));
				Assert.Equal("La estimación sólo puede contener dígitos", error);
			}
		}

		[Fact]
		public void TextosDeTiempoYDeSql()
		{
			// Hours have two digits: 99 * 60 + 59 = 5999 minutes gives 99:59, while 6000 minutes,
			// or 100 hours, gives 00:00.
			Assert.Equal("02:15", LibString.strHHMM(135));
			Assert.Equal("99:59", LibString.strHHMM(99 * 60 + 59));
			Assert.Equal("00:00", LibString.strHHMM(100 * 60));
			Assert.Equal("2h 15m", LibString.strHhMm(135));
			// 1595 = 1440 + 120 + 35, which is one day, two hours and 35 minutes.
			Assert.Equal("1d 2h 35m", LibString.strDdHhMm(1595));
			Assert.Equal("0d 0h 5m", LibString.strDdHhMm(5));
			// For -75 minutes both the hours part and the minutes part come out negative.
			Assert.Equal("-1h -15m", Tiempo.strTiempoHorasMinutos(-75));

			// The value is trimmed and put in double quotes, an inner quote becomes a joined
			// chr(34), and a blank value becomes NULL.
			Assert.Equal("\"abierto\"", LibString.sqlString(" abierto "));
			Assert.Equal("\"a\"+chr(34)+\"b\"", LibString.sqlString("a\"b"));
			Assert.Equal("NULL", LibString.sqlString("  "));
			Assert.Equal(DBNull.Value, LibString.sqlValor("  "));
			Assert.Equal("x", LibString.sqlValor(" x "));
			Assert.Equal("NULL", LibString.sqlNumero(""));
			// The comma decimal separator becomes a dot.
			Assert.Equal("3.5", LibString.sqlReal("3,5"));
		}

		[Fact]
		public void FechasCortasYMismoDia() => Ejecutar(() =>
		{
			Assert.Equal("07/03/2024", LibFechas.strFechaDDMMAAAA(new DateTime(2024, 3, 7, 18, 30, 0)));
			Assert.Equal("07/03/2024", LibFechas.strFechaDDMMAAAA("07/03/2024 10:00"));
			// Only the padded dd/MM/yyyy form is read, so an unpadded date gives an empty string.
			Assert.Equal("", LibFechas.strFechaDDMMAAAA("7/3/2024"));
			Assert.True(LibFechas.fechasIguales(new DateTime(2024, 2, 1, 9, 0, 0), new DateTime(2024, 2, 1, 18, 30, 0)));
			Assert.True(LibFechas.fechasIguales("01/02/2024", new DateTime(2024, 2, 1, 18, 30, 0)));
			// Strings are read day first, so 02/01/2024 is 2 January, which differs from the 1
			// February given.
			Assert.False(LibFechas.fechasIguales(new DateTime(2024, 2, 1), "02/01/2024"));
			Assert.False(LibFechas.fechasIguales("01/02/2024", "01/03/2024"));
		});
	}
}
