using System;
using System.Data;

namespace ELVARIO
{
	/// <summary>
	/// Tabla de un DataSet tipado: sus columnas se dan como pares nombre, tipo.
	/// </summary>
	public class TablaDataSet : DataTable
	{
		public TablaDataSet(string nombre, params object[] columnas) : base(nombre)
		{
			for (int i = 0; i < columnas.Length; i += 2)
				Columns.Add((string)columnas[i], (Type)columnas[i+1]);
		}

		public int Count => Rows.Count;
	}

	/// <summary>
	/// Proyectos de FormProyectos.
	/// </summary>
	public class DataSetProyectos : DataSet
	{
		public readonly TablaDataSet PROYECTO = new TablaDataSet("PROYECTO",
			"idProyecto", typeof(int), "referencia", typeof(string), "nombre", typeof(string),
			"descripcion", typeof(string), "observaciones", typeof(string), "fechaAlta", typeof(DateTime),
			"estado", typeof(string));

		public DataSetProyectos() { Tables.Add(PROYECTO); }
	}

	/// <summary>
	/// Tareas de un proyecto, con su tiempo consumido, en FormProyectos.
	/// </summary>
	public class DataSetTareasProyecto : DataSet
	{
		public readonly TablaDataSet TAREA = new TablaDataSet("TAREA",
			"idTarea", typeof(int), "referencia", typeof(string), "nombre", typeof(string),
			"estado", typeof(string), "estimacionHoras", typeof(int), "tiempoMinutos", typeof(int),
			"strTiempo", typeof(string));

		public DataSetTareasProyecto() { Tables.Add(TAREA); }
	}

	/// <summary>
	/// Tareas con los datos de su proyecto, en FormTareas.
	/// </summary>
	public class DataSetTareas : DataSet
	{
		public readonly TablaDataSet TAREA = new TablaDataSet("TAREA",
			"idTarea", typeof(int), "referencia", typeof(string), "nombre", typeof(string),
			"descripcion", typeof(string), "observaciones", typeof(string), "estimacionHoras", typeof(int),
			"fechaAlta", typeof(DateTime), "estado", typeof(string), "idProyecto", typeof(int),
			"pIdProyecto", typeof(int), "pReferencia", typeof(string), "pDescripcion", typeof(string),
			"pEstado", typeof(string), "pFechaAlta", typeof(DateTime), "pNombre", typeof(string),
			"pObservaciones", typeof(string));

		public DataSetTareas() { Tables.Add(TAREA); }
	}

	/// <summary>
	/// Registros de tiempo de una tarea, en FormTareas.
	/// </summary>
	public class DataSetTiempos : DataSet
	{
		public readonly TablaDataSet TIEMPO = new TablaDataSet("TIEMPO",
			"idTiempo", typeof(int), "fecha", typeof(DateTime), "minutos", typeof(int),
			"idTarea", typeof(int), "strTiempo", typeof(string));

		public DataSetTiempos() { Tables.Add(TIEMPO); }
	}

	/// <summary>
	/// Tiempos registrados en un día, en FormCalendarioActividades.
	/// </summary>
	public class DataSetActividades : DataSet
	{
		public readonly TablaDataSet TIEMPO = new TablaDataSet("TIEMPO",
			"pIdProyecto", typeof(int), "tIdProyecto", typeof(int), "tIdTarea", typeof(int),
			"pReferencia", typeof(string), "tReferencia", typeof(string), "tNombre", typeof(string),
			"tpFecha", typeof(DateTime), "minutosTarea", typeof(int), "strTiempo", typeof(string));

		public DataSetActividades() { Tables.Add(TIEMPO); }
	}
}
