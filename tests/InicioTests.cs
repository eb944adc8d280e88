using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static ELVARIO.Tests.Entorno;

namespace ELVARIO.Tests
{
	public class InicioTests
	{
		[Fact]
		public void ArrancaConLaFechaDeHoyYLoRegistra() => Ejecutar(() =>
		{
			FormMain principal = Principal();
			Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), Campo<StatusBarPanel>(principal, "statusBarPanelFecha").Text);
			Assert.Contains("Iniciando aplicación", File.ReadAllText(Global.PATHLOG + "elvario.log"));
			Assert.Equal(new[] { "Condiciones de uso de ELVARIO" }, Vistos);
		});
	}
}
