/*
 * Main MDI window that opens the project, task, calendar and report windows and runs one task
 * stopwatch whose state lives in static fields. Other windows reach this instance through
 * Global.FORMULARIOMDI and call activarCronometro, pararCronometro or the cronometrando checks.
 * Each timer tick counts one minute, and every Global.MINUTOSACTUALIZARTIEMPO ticks today's total
 * is written through Tiempo. Starting a task first makes sure a Tiempo record exists for today and
 * loads its total, so counting continues from time already saved. On a user's first run, Load asks
 * for the terms, and Closing saves any running time before the window goes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO; // StreamWriter

namespace ELVARIO
{
    public class FormMain : Form
	{
		private System.Windows.Forms.MenuItem menuItemProyectos;
		private System.Windows.Forms.MenuItem menuItemControlTareas;
		private System.Windows.Forms.MenuItem menuItemAyuda;
		private System.Windows.Forms.MenuItem menuItemControlProyectos;
		private System.Windows.Forms.MenuItem menuItemVentanas;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.MenuItem menuItemSalir;
		private System.Windows.Forms.MainMenu mainMenuPrincipal;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusBar statusBarPrincipal;
        private System.Windows.Forms.StatusBarPanel statusBarPanelELVARIO;
		private System.Windows.Forms.Timer timerTarea;
        private System.Windows.Forms.StatusBarPanel statusBarPanelCronometro;
        private System.Windows.Forms.StatusBarPanel statusBarPanelFin;
        private System.Windows.Forms.ContextMenu contextMenuCronometro;
        private System.Windows.Forms.MenuItem menuItemDetenerCronometro;
        private System.Windows.Forms.StatusBarPanel statusBarPanelFecha;
        private System.Windows.Forms.NotifyIcon notifyIconActivo;
		private System.Windows.Forms.NotifyIcon notifyIconDetenido;
		private System.Windows.Forms.NotifyIcon notifyIconCambio;
		private FormProyectos formProyectos;
		/// <summary>
		/// Stopwatch state is static, so every FormMain shares it; cronometroActivo and
		/// idTareaCronometrada are changed together, and an id of 0 means no task is assigned.
		/// </summary>
		private static bool cronometroActivo = false;
		private static int idTareaCronometrada = 0;
		/// <summary>
		/// nMinutosTarea counts ticks since the current task was started and feeds only the status
		/// bar; nMinutosAcumuladoHoyTarea adds those ticks to the total already stored for today
		/// and is the value written to Tiempo.
		/// </summary>
		private static int nMinutosTarea = 0;
		private static int nMinutosAcumuladoHoyTarea = 0;
		private static string strDetalleTareaCronometrada = "";
		/// <summary>
		/// Becomes true once the user accepts the terms or already has a marker file; Closing reads
		/// it.
		/// </summary>
		private static bool condicionesAceptadas=false;
		private System.Windows.Forms.MenuItem menuItemUtilidades;
		private System.Windows.Forms.MenuItem menuItemCalendario;
		private System.Windows.Forms.MenuItem menuItemRegistroDiarioActividades;
		private System.Windows.Forms.MenuItem menuItemCronometroStop;
		private System.Windows.Forms.MenuItem menuItemInforme;
		private System.Windows.Forms.MenuItem menuItemFicheroCSV;
		private FormTareas formTareas;

        public FormMain()
		{
			InitializeComponent();
			Global.cargarConfiguracion();
			// The configuration has to be loaded before the interval is read from Global.
			timerTarea.Interval = Global.INTERVALOTIMERTAREA;
			// Chained assignment: both stop items and the flag start false, so nothing can be
			// stopped before a task is started.
			menuItemDetenerCronometro.Enabled = menuItemCronometroStop.Enabled = cronometroActivo = false;
            statusBarPanelFecha.Text=LibFechas.strFechaDDMMAAAA(DateTime.Now);

			// Comprobación de posibles errores en la configuración (fechas mal configuradas...)
			string strErrores="";
			// A bad configuration only shows a warning; the window still opens, and the start line
			// is not logged.
			if(Global.erroresConfiguracion(ref strErrores))
			{
                strErrores+="\n\nLa configuración no es correcta; cierre la aplicación\ny revise los valores de elvario.cfg\n";
				MessageBox.Show(strErrores,"ERROR DE CONFIGURACIÓN");
			}
			else
			{
				// Registro de log de la aplicación
				LogError.escribirLinea("Iniciando aplicación");
			}
			// Información del formulario principal para ser accedido
			// desde otras clases
			Global.FORMULARIOMDI=this;

			
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
				// Liberación de los recursos utilizados por el componente
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
            this.mainMenuPrincipal = new System.Windows.Forms.MainMenu();
            this.menuItemProyectos = new System.Windows.Forms.MenuItem();
            this.menuItemControlProyectos = new System.Windows.Forms.MenuItem();
            this.menuItemControlTareas = new System.Windows.Forms.MenuItem();
            this.menuItemSalir = new System.Windows.Forms.MenuItem();
            this.menuItemUtilidades = new System.Windows.Forms.MenuItem();
            this.menuItemCalendario = new System.Windows.Forms.MenuItem();
            this.menuItemRegistroDiarioActividades = new System.Windows.Forms.MenuItem();
            this.menuItemCronometroStop = new System.Windows.Forms.MenuItem();
            this.menuItemVentanas = new System.Windows.Forms.MenuItem();
            this.menuItemAyuda = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.statusBarPrincipal = new System.Windows.Forms.StatusBar();
            this.contextMenuCronometro = new System.Windows.Forms.ContextMenu();
            this.menuItemDetenerCronometro = new System.Windows.Forms.MenuItem();
            this.statusBarPanelELVARIO = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelFecha = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelCronometro = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelFin = new System.Windows.Forms.StatusBarPanel();
            this.timerTarea = new System.Windows.Forms.Timer(this.components);
            this.notifyIconActivo = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIconDetenido = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIconCambio = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuItemInforme = new System.Windows.Forms.MenuItem();
            this.menuItemFicheroCSV = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelELVARIO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelFecha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCronometro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelFin)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenuPrincipal
            // 
            this.mainMenuPrincipal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                               this.menuItemProyectos,
                                                                                               this.menuItemUtilidades,
                                                                                               this.menuItemVentanas,
                                                                                               this.menuItemAyuda});
            // 
            // menuItemProyectos
            // 
            this.menuItemProyectos.Index = 0;
            this.menuItemProyectos.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                               this.menuItemControlProyectos,
                                                                                               this.menuItemControlTareas,
                                                                                               this.menuItemSalir});
            this.menuItemProyectos.Text = "&Proyectos";
            // 
            // menuItemControlProyectos
            // 
            this.menuItemControlProyectos.Index = 0;
            this.menuItemControlProyectos.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.menuItemControlProyectos.Text = "Control de pro&yectos";
            this.menuItemControlProyectos.Click += new System.EventHandler(this.menuItemControlProyectos_Click);
            // 
            // menuItemControlTareas
            // 
            this.menuItemControlTareas.Index = 1;
            this.menuItemControlTareas.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            this.menuItemControlTareas.Text = "Control de &tareas";
            this.menuItemControlTareas.Click += new System.EventHandler(this.menuItemControlTareas_Click);
            // 
            // menuItemSalir
            // 
            this.menuItemSalir.Index = 2;
            this.menuItemSalir.Text = "&Salir";
            this.menuItemSalir.Click += new System.EventHandler(this.menuItemSalir_Click);
            // 
            // menuItemUtilidades
            // 
            this.menuItemUtilidades.Index = 1;
            this.menuItemUtilidades.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                this.menuItemCalendario,
                                                                                                this.menuItemInforme,
                                                                                                this.menuItemCronometroStop});
            this.menuItemUtilidades.Text = "&Utilidades";
            // 
            // menuItemCalendario
            // 
            this.menuItemCalendario.Index = 0;
            this.menuItemCalendario.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                this.menuItemRegistroDiarioActividades});
            this.menuItemCalendario.Text = "&Calendario";
            // 
            // menuItemRegistroDiarioActividades
            // 
            this.menuItemRegistroDiarioActividades.Index = 0;
            this.menuItemRegistroDiarioActividades.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.menuItemRegistroDiarioActividades.Text = "Registro diario de &actividades";
            this.menuItemRegistroDiarioActividades.Click += new System.EventHandler(this.menuItemRegistroDiarioActividades_Click);
            // 
            // menuItemCronometroStop
            // 
            this.menuItemCronometroStop.Index = 2;
            this.menuItemCronometroStop.Text = "&Detener cronómetro";
            this.menuItemCronometroStop.Click += new System.EventHandler(this.menuItemCronometroStop_Click);
            // 
            // menuItemVentanas
            // 
            this.menuItemVentanas.Index = 2;
            this.menuItemVentanas.MdiList = true;
            this.menuItemVentanas.Text = "&Ventanas";
            // 
            // menuItemAyuda
            // 
            this.menuItemAyuda.Index = 3;
            this.menuItemAyuda.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.menuItemAbout});
            this.menuItemAyuda.Text = "&Ayuda";
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Index = 0;
            this.menuItemAbout.Text = "A&cerca de...";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // statusBarPrincipal
            // 
            this.statusBarPrincipal.ContextMenu = this.contextMenuCronometro;
            this.statusBarPrincipal.Location = new System.Drawing.Point(0, 403);
            this.statusBarPrincipal.Name = "statusBarPrincipal";
            this.statusBarPrincipal.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                                   this.statusBarPanelELVARIO,
                                                                                                   this.statusBarPanelFecha,
                                                                                                   this.statusBarPanelCronometro,
                                                                                                   this.statusBarPanelFin});
            this.statusBarPrincipal.ShowPanels = true;
            this.statusBarPrincipal.Size = new System.Drawing.Size(612, 22);
            this.statusBarPrincipal.TabIndex = 1;
            // 
            // contextMenuCronometro
            // 
            this.contextMenuCronometro.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                   this.menuItemDetenerCronometro});
            // 
            // menuItemDetenerCronometro
            // 
            this.menuItemDetenerCronometro.Index = 0;
            this.menuItemDetenerCronometro.Text = "&Detener cronómetro";
            this.menuItemDetenerCronometro.Click += new System.EventHandler(this.menuItemDetenerCronometro_Click);
            // 
            // statusBarPanelELVARIO
            // 
            this.statusBarPanelELVARIO.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanelELVARIO.Icon")));
            this.statusBarPanelELVARIO.Text = "ELVARIO";
            this.statusBarPanelELVARIO.ToolTipText = "Dalvaria Project Time Recording and Evaluation System";
            this.statusBarPanelELVARIO.Width = 75;
            // 
            // statusBarPanelFecha
            // 
            this.statusBarPanelFecha.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.statusBarPanelFecha.Text = "00/00/0000";
            this.statusBarPanelFecha.ToolTipText = "Fecha de aplicación para el cronómetro";
            this.statusBarPanelFecha.Width = 72;
            // 
            // statusBarPanelCronometro
            // 
            this.statusBarPanelCronometro.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanelCronometro.Icon")));
            this.statusBarPanelCronometro.Text = "(00:00) Cronómetro de tareas detenido";
            this.statusBarPanelCronometro.ToolTipText = "Estado del cronómetro de tareas (click derecho para menú)";
            this.statusBarPanelCronometro.Width = 440;
            // 
            // statusBarPanelFin
            // 
            this.statusBarPanelFin.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            // 
            // timerTarea
            // 
            this.timerTarea.Tick += new System.EventHandler(this.timerTarea_Tick);
            // 
            // notifyIconActivo
            // 
            this.notifyIconActivo.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconActivo.Icon")));
            this.notifyIconActivo.Text = "Cronómetro activo";
            // 
            // notifyIconDetenido
            // 
            this.notifyIconDetenido.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconDetenido.Icon")));
            this.notifyIconDetenido.Text = "Cronómetro detenido";
            // 
            // notifyIconCambio
            // 
            this.notifyIconCambio.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconCambio.Icon")));
            this.notifyIconCambio.Text = "";
            // 
            // menuItemInforme
            // 
            this.menuItemInforme.Index = 1;
            this.menuItemInforme.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                             this.menuItemFicheroCSV});
            this.menuItemInforme.Text = "&Informe de tiempos";
            // 
            // menuItemFicheroCSV
            // 
            this.menuItemFicheroCSV.Index = 0;
            this.menuItemFicheroCSV.Text = "Fichero &CSV (columnas separadas por punto y coma)";
            this.menuItemFicheroCSV.Click += new System.EventHandler(this.menuItemFicheroCSV_Click);
            // 
            // FormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(612, 425);
            this.Controls.Add(this.statusBarPrincipal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.Menu = this.mainMenuPrincipal;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ELVARIO";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelELVARIO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelFecha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCronometro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelFin)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Entry point; the message loop runs until this form closes or Application.Exit is called.
		/// </summary>
		static void Main() 
		{
			Application.Run(new FormMain());
		}

		private void menuItemSalir_Click(object sender, System.EventArgs e)
		{
			if (LibGeneral.dialogoMensajeSiNo(this,"¿Finalizar ELVARIO?","Salir")==1)
			{
				Application.Exit();
			}
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			FormAbout formAbout= new FormAbout();
			formAbout.StartPosition= FormStartPosition.CenterParent;
			formAbout.ShowDialog(this);
		}

		/// <summary>
		/// The question is asked on every close once the terms are accepted; refusing them closes
		/// without asking. On a yes, a running stopwatch saves its time first, and no notice
		/// dialog is shown because the window is going away.
		/// </summary>
		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!condicionesAceptadas || LibGeneral.dialogoMensajeSiNo(this,"¿Finalizar ELVARIO?","Salir")==1)
			{
				if (cronometroActivo)
					pararCronometro(false);
			}
			else
				e.Cancel=true;
		}

		private void menuItemControlProyectos_Click(object sender, System.EventArgs e)
		{
			// The counter in Global decides whether a new window is made; otherwise the window
			// held in the field is brought forward, so the field must still refer to the open one.
			if (Global.nInstanciasFormProyectos<1)
			{
                formProyectos= new FormProyectos();
				formProyectos.MdiParent=this;
				formProyectos.Show();
			}
			else
				formProyectos.Activate();
		}

		private void menuItemControlTareas_Click(object sender, System.EventArgs e)
		{
			if (Global.nInstanciasFormTareas<1)
			{
				formTareas= new FormTareas();
				formTareas.MdiParent=this;
				formTareas.Show();
			}
			else
				formTareas.Activate();
		}

		private void menuItemRegistroDiarioActividades_Click(object sender, System.EventArgs e)
		{
			FormCalendarioActividades formCalendario= new FormCalendarioActividades();
			formCalendario.StartPosition= FormStartPosition.CenterParent;
			formCalendario.ShowDialog(this);

		}

		/// <summary>
		/// True only while running and on this exact task; once stopped the id is 0, so any real
		/// task gives false.
		/// </summary>
		public bool cronometrandoTarea(int idTarea)
		{
			return (cronometroActivo &&(idTareaCronometrada==idTarea));
		}

		public bool cronometrandoProyecto(int idProyecto)
		{
			// Obtenemos idProyecto a partir de la tarea que se está cronometrando y comparamos
			bool b=false;
			// Loads the running task from the database on every call to find its project; with
			// nothing running the answer is false and no query is made.
			if(cronometroActivo && idTareaCronometrada !=0)
			{
				Tarea tarea = new Tarea();
				tarea.dbObtenerTarea(idTareaCronometrada);
				b=(tarea.getIdProyecto()==idProyecto);
			}
			return b;
		}

		private void timerTarea_Tick(object sender, System.EventArgs e)
		{
			// Each tick counts as one minute, whatever Global.INTERVALOTIMERTAREA is set to.
			nMinutosTarea++;
			nMinutosAcumuladoHoyTarea++;
			statusBarPanelCronometro.Text="("+LibString.strHHMM(nMinutosTarea)+") Cronómetro activo para tarea #"+idTareaCronometrada.ToString().Trim()+": "+strDetalleTareaCronometrada;

			// Actualizar tiempo acumulado según el intervalo de tiempo fijado en la configuración
			// de la aplicación
			if(nMinutosTarea % Global.MINUTOSACTUALIZARTIEMPO == 0)
			{
				// comprobación de cambio de fecha al actualizar tiempo
				DateTime ahora = DateTime.Now;
				// The start of the period just ended; if its date is earlier than today's,
				// midnight fell inside the period and the time must be split between both days.
				DateTime inicioIntervalo = ahora.AddMinutes(-Global.MINUTOSACTUALIZARTIEMPO);

				// comprobación de cambio de fecha al actualizar tiempo
				if(ahora.Date > inicioIntervalo.Date)
				{
					// mantener actualizado statusBarPanelFecha con cambio de día
					statusBarPanelFecha.Text=LibFechas.strFechaDDMMAAAA(System.DateTime.Now);

					// solución al cambio de fecha: parar cronómetro + actualización de tiempo
					try
					{
						// actualización correspondiente a la fecha anterior
						int nMinutosPasado= ahora.Hour*60+ahora.Minute;
						// The minutes since midnight are taken away from the old day's total.
						// Example: saving every 15 ticks with 120 minutes accumulated, a save at
						// 00:10 writes 110 to the previous day, and the restart below makes
						// today's record and adds the 10 to it.
						Tiempo.dbActualizarTiempoTarea(idTareaCronometrada.ToString().Trim(),inicioIntervalo,nMinutosAcumuladoHoyTarea-nMinutosPasado);

						// solución-apaño: mantenimiento del cronómetro pulsando Detener+Reanudar
						int idTareaCronometrada_tmp=idTareaCronometrada;
						string strDetalleTareaCronometrada_tmp=strDetalleTareaCronometrada;
						timerTarea.Stop();
						// Clearing the flag and the id makes activarCronometro skip saving an old
						// task and treat the same task as new, so it creates or loads today's
						// record and resets nMinutosTarea.
						cronometroActivo=false;
						idTareaCronometrada=0;
						LogError.escribirLinea("Cronómetro: Cambio de fecha, detener + reanudar...");
						activarCronometro(idTareaCronometrada_tmp,strDetalleTareaCronometrada_tmp);

						// actualización correspondiente a la fecha actual
						// The minutes since midnight join today's running total, so the next save keeps them.
						nMinutosAcumuladoHoyTarea+=nMinutosPasado;
						// activarCronometro has set the id again, so this write goes to today's
						// record.
						Tiempo.dbActualizarTiempoTarea(idTareaCronometrada.ToString().Trim(),ahora,nMinutosAcumuladoHoyTarea);
					}
					catch(Exception)
					{
						// Any exception in the split is only logged, and the steps after the one
						// that failed are not run.
						LogError.escribirLinea("Error registrando tiempo con cambio de fecha (de "+inicioIntervalo.ToLongDateString()+" a "+ahora.ToLongDateString()+")");
					}
				}
				else // no hay cambio de fecha
				{
					// Same day: the running total overwrites today's stored value.
					Tiempo.dbActualizarTiempoTarea(idTareaCronometrada.ToString().Trim(),ahora,nMinutosAcumuladoHoyTarea);
				}
			}
		}

		public void activarCronometro(int idTarea, string strDetalleTarea)
		{
			bool existe;
			// Si ya había otra tarea cronometrá pararlo y actualizar tiempo acumulado
			if(cronometroActivo && (idTareaCronometrada != idTarea) && idTareaCronometrada !=0)
			{
				timerTarea.Stop();
				menuItemDetenerCronometro.Enabled = menuItemCronometroStop.Enabled = cronometroActivo = false;
				statusBarPanelCronometro.Icon=notifyIconCambio.Icon;
				statusBarPanelCronometro.Text="(--:--) Asignando nueva tarea a cronometrar...";

				// actualizar tiempo
				Tiempo.dbActualizarTiempoTarea(idTareaCronometrada.ToString().Trim(),DateTime.Now,nMinutosAcumuladoHoyTarea);
				LogError.escribirLinea("Cronómetro: Cambio de tarea #"+idTareaCronometrada.ToString().Trim()+" a tarea #"+idTarea.ToString().Trim());
			}

			// Asking for the task already running changes nothing: the timer keeps counting and no
			// record is touched.
			if(idTareaCronometrada != idTarea)
			{
				// Crear registro de tiempo para hoy e iniciar cronómetro
				nMinutosTarea=0;
				existe=false;
				// The result comes back through the ref flag; today's total is then either started
				// at 0 with a new record or read from the existing one.
				Tiempo.dbExisteTiempoTarea(idTarea.ToString().Trim(),DateTime.Now, ref existe);
				if(!existe)
				{
					nMinutosAcumuladoHoyTarea=0;
					Tiempo.dbInsertarTiempoTarea(idTarea.ToString().Trim(),DateTime.Now, nMinutosAcumuladoHoyTarea);
					LogError.escribirLinea("Registro inicial de "+nMinutosAcumuladoHoyTarea.ToString().Trim()+" minutos para tarea #"+idTarea.ToString().Trim());
				}
				else
					Tiempo.dbObtenerTiempoTarea(idTarea.ToString().Trim(),DateTime.Now, ref nMinutosAcumuladoHoyTarea);

				LogError.escribirLinea("Cronómetro: Iniciando tiempo acumulado de tarea #"+idTarea.ToString().Trim()+" a "+nMinutosAcumuladoHoyTarea.ToString().Trim()+" minutos");
				idTareaCronometrada=idTarea;
				strDetalleTareaCronometrada=strDetalleTarea;
				timerTarea.Start();
				// Flags and stop items are set only after the timer has started, matching the
				// stopped state set above.
				menuItemDetenerCronometro.Enabled = menuItemCronometroStop.Enabled = cronometroActivo = true;
				statusBarPanelCronometro.Icon=notifyIconActivo.Icon;
				statusBarPanelCronometro.Text="(00:00) Cronómetro activo para tarea #"+idTareaCronometrada.ToString().Trim()+": "+strDetalleTareaCronometrada;
			}
		}

		public void pararCronometro(Boolean avisar)
		{
			// The save has to come before the id is reset to 0, since the id selects the record to
			// write.
			Tiempo.dbActualizarTiempoTarea(idTareaCronometrada.ToString().Trim(),DateTime.Now,nMinutosAcumuladoHoyTarea);
			timerTarea.Stop();
			menuItemDetenerCronometro.Enabled = menuItemCronometroStop.Enabled = cronometroActivo = false;
			idTareaCronometrada=0;
			statusBarPanelCronometro.Icon=notifyIconDetenido.Icon;
			statusBarPanelCronometro.Text="(00:00) Cronómetro de tareas detenido";
			LogError.escribirLinea("Cronómetro: Detener...");
			// Closing passes false, so no dialog opens while the window is going away.
			if(avisar)
			{
				FormParar formParar = new FormParar();
				formParar.StartPosition= FormStartPosition.CenterParent;
				formParar.ShowDialog(this);
			}
		}

		private void menuItemDetenerCronometro_Click(object sender, System.EventArgs e)
		{
			if(cronometroActivo)
			{
				pararCronometro(true);
				// Only this status-bar item refreshes the task window's time grid, and only when
				// Global counts one open.
				if (Global.nInstanciasFormTareas>0)
					formTareas.actualizarDatagridTiempos();
			}
		}

		private void menuItemCronometroStop_Click(object sender, System.EventArgs e)
		{
			if(cronometroActivo) 
				pararCronometro(true);
		}

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// info de logins anteriores: que no se pregunte
			string strUserName = System.Environment.UserName.Trim();
			string strFechaHora = System.DateTime.Now.ToString();
			// A per-user marker file in the log folder records that this user has accepted the
			// terms.
			string strFileName=Global.PATHLOG+"elvario."+strUserName+".txt";
			if(!System.IO.File.Exists(strFileName))
			{
				FormAceptarCondiciones formAceptarCondiciones = new FormAceptarCondiciones();
				formAceptarCondiciones.ShowDialog(this);
				// Refusing calls Application.Exit with condicionesAceptadas still false.
				if(formAceptarCondiciones.condicionesAceptadas())
				{
					condicionesAceptadas = true;
					// Anotar primer login de ese usuario
					try
					{
						// If the marker cannot be written the error is ignored, so the terms are
						// asked again on the next start.
						StreamWriter sw=System.IO.File.CreateText(strFileName);
						sw.WriteLine(Global.STRAPLICACION+ " - "+strFechaHora+" - "+strUserName);
						sw.Close();
					}
					catch(Exception)
					{}
				}
				else
					Application.Exit();
			}
			else
				condicionesAceptadas = true;

			
		}

		private void menuItemFicheroCSV_Click(object sender, System.EventArgs e)
		{
			FormInformeCSV formInformeCSV = new FormInformeCSV();
			formInformeCSV.StartPosition= FormStartPosition.CenterParent;
			formInformeCSV.ShowDialog(this);
		}
	}
}
