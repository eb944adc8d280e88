using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ELVARIO.Tests
{
	/// <summary>
	/// Runs the program's code on one UI thread in es-ES, against a database made from the shipped
	/// schema in a temporary folder with its own elvario.cfg, and answers the dialogs it opens.
	/// </summary>
	public static class Entorno
	{
		public static readonly string Carpeta = Path.Combine(Path.GetTempPath(), "elvario-" + Guid.NewGuid().ToString("N")) + "/";
		public static string Base => Carpeta + "data/elvario.mdb";
		public static string Hoy => DateTime.Today.ToString("yyyy-MM-dd 00:00:00");
		private static readonly BlockingCollection<Action> cola = new BlockingCollection<Action>();
			private const BindingFlags Todo = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		static Entorno()
		{
			// The tests count the stopwatch's minutes without the clock moving, and a save within
			// MINUTOSACTUALIZARTIEMPO minutes after midnight splits the day: a run waits out the
			// minute before midnight and that interval after it.
			TimeSpan hora = DateTime.Now.AddMinutes(1).TimeOfDay, margen = TimeSpan.FromMinutes(Global.MINUTOSACTUALIZARTIEMPO + 2);
			if (hora < margen) Thread.Sleep(margen - hora);
			Directory.CreateDirectory(Carpeta + "log");
			Directory.CreateDirectory(Carpeta + "data");
			File.WriteAllText(Carpeta + "elvario.cfg", "PATHHOME = \"" + Carpeta + "\";\nPATHLOG = \"" + Carpeta + "log/\";\n"
				+ "PATHDATABASE = \"" + Carpeta + "data/\";\nPATHBACKUPS = \"" + Carpeta + "backup/\";\n");
			var hilo = new Thread(() => { foreach (Action a in cola.GetConsumingEnumerable()) a(); }) { IsBackground = true };
			hilo.SetApartmentState(ApartmentState.STA);
			hilo.CurrentCulture = hilo.CurrentUICulture = new CultureInfo("es-ES");
			hilo.Start();
		}

		/// <summary>
		/// Runs a test's body on the UI thread, on a new database and with the program's shared
		/// state as at start; dialogs left open or forms left shown are closed afterwards.
		/// </summary>
		public static void Ejecutar(Action prueba)
		{
			Exception error = null;
			var hecho = new ManualResetEventSlim();
			cola.Add(() =>
			{
				var temporizador = new System.Windows.Forms.Timer { Interval = 50 };
				temporizador.Tick += Atender;
				try
				{
					Vistos.Clear();
					pendientes.Clear();
					atendidos.Clear();
					fallo = null;
					temporizador.Start();
					NuevaBase();
					prueba();
				}
				catch (Exception e) { error = e; }
				finally
				{
					error = fallo ?? error;
					temporizador.Dispose();
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
					hecho.Set();
				}
			});
			if (!hecho.Wait(20000)) throw new TimeoutException("La prueba no terminó: un diálogo quedó sin respuesta");
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		private static void NuevaBase()
		{
			SqliteConnection.ClearAllPools();
			File.Delete(Base);
			using (var con = new SqliteConnection("Data Source=" + Base))
			{
				con.Open();
				using (var cmd = new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "elvario.sql")), con))
					cmd.ExecuteNonQuery();
			}
			foreach (string marca in Directory.GetFiles(Carpeta + "log"))
				File.Delete(marca);
			Global.PATHCONFIG = Carpeta;
			Global.cargarConfiguracion();
			Global.nInstanciasFormProyectos = Global.nInstanciasFormTareas = 0;
			FormProyectos.strBusquedaReferencia = FormProyectos.strBusquedaNombre = "";
			FormTareas.strBusquedaReferencia = FormTareas.strBusquedaNombre = "";
			foreach (string campo in new[] { "cronometroActivo", "condicionesAceptadas", "idTareaCronometrada", "nMinutosTarea", "nMinutosAcumuladoHoyTarea" })
			{
				FieldInfo f = typeof(FormMain).GetField(campo, Todo);
				f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : 0);
			}
		}

		/// <summary>
		/// Queues answers, in order, for the modal dialogs that the code opens from now on; a
		/// dialog with no answer left is closed. Vistos gets the title of each dialog seen.
		/// </summary>
		public static List<string> Responder(params Action<Form>[] respuestas)
		{
			foreach (Action<Form> r in respuestas) pendientes.Enqueue(r);
			return Vistos;
		}

		public static readonly List<string> Vistos = new List<string>();
		private static readonly Queue<Action<Form>> pendientes = new Queue<Action<Form>>();
		private static readonly HashSet<Form> atendidos = new HashSet<Form>();
		private static Exception fallo;

		// The answer runs from the dialog's message loop, not from the timer's tick, so that the
		// timer goes on serving any dialog that the answer opens in turn.
		private static void Atender(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				if (f.Modal && f.Visible && atendidos.Add(f))
				{
					Vistos.Add(f.Text);
					Action<Form> respuesta = pendientes.Count > 0 ? pendientes.Dequeue() : g => g.Close();
					f.BeginInvoke((MethodInvoker)(() =>
					{
						try { respuesta(f); }
						catch (Exception ex)
						{
							fallo = fallo ?? ex;
							f.Close();
						}
						finally { atendidos.Remove(f); }
					}));
				}
		}

		/// <summary>Presses a button of a dialog.</summary>
		public static Action<Form> Pulsar(string boton) => f => ((Button)Control(f, boton)).PerformClick();

		/// <summary>Types texts into a dialog's controls (name, text, ...) and presses a button.</summary>
		public static Action<Form> Escribir(string boton, params string[] campos) => f =>
		{
			for (int i = 0; i < campos.Length; i += 2) Control(f, campos[i]).Text = campos[i + 1];
			((Button)Control(f, boton)).PerformClick();
		};

		public static Control Control(Form f, string nombre) => f.Controls.Find(nombre, true)[0];

		public static T Campo<T>(object o, string nombre) => (T)o.GetType().GetField(nombre, Todo).GetValue(o);

		/// <summary>Calls a form's own handler or method, as its control or menu would.</summary>
		public static object Invocar(object o, string metodo, params object[] argumentos)
		{
			Type tipo = o as Type ?? o.GetType();
			try { return tipo.GetMethod(metodo, Todo).Invoke(o is Type ? null : o, argumentos); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		public static void Pulsar(object form, string manejador) => Invocar(form, manejador, null, EventArgs.Empty);

		/// <summary>Runs SQL on the test database, with @p0, @p1... as its values.</summary>
		public static object Sql(string sql, params object[] valores)
		{
			using (var con = new SqliteConnection("Data Source=" + Base))
			using (var cmd = new SqliteCommand(sql, con))
			{
				con.Open();
				for (int i = 0; i < valores.Length; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, valores[i]));
				return cmd.ExecuteScalar();
			}
		}

		public static int Numero(string sql, params object[] valores) => Convert.ToInt32(Sql(sql, valores));

		/// <summary>A project with one task; returns the task id.</summary>
		public static int ProyectoConTarea(string refProyecto = "P1", string refTarea = "T1", int estimacion = 2)
		{
			Sql("INSERT INTO PROYECTO (referencia, nombre, fechaAlta) VALUES (@p0, @p1, @p2)", refProyecto, "Proyecto " + refProyecto, Hoy);
			Sql("INSERT INTO TAREA (idProyecto, referencia, nombre, estimacionHoras, fechaAlta) VALUES ((SELECT MAX(idProyecto) FROM PROYECTO), @p0, @p1, @p2, @p3)",
				refTarea, "Tarea " + refTarea, estimacion, Hoy);
			return Numero("SELECT MAX(idTarea) FROM TAREA");
		}

		public static void Tiempo(int idTarea, string fecha, int minutos) =>
			Sql("INSERT INTO TIEMPO (idTarea, fecha, minutos) VALUES (@p0, @p1, @p2)", idTarea, fecha, minutos);

		/// <summary>The main window as a start leaves it; a first start accepts the terms as a user does.</summary>
		public static FormMain Principal()
		{
			if (!File.Exists(Global.PATHLOG + "elvario." + Environment.UserName.Trim() + ".txt"))
				Responder(Pulsar("buttonAceptar"));
			var principal = new FormMain();
			principal.Show();
			return principal;
		}
	}
}
