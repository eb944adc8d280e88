-- Esquema de la base de datos de ELVARIO (elvario.mdb)
CREATE TABLE PROYECTO (
	idProyecto INTEGER PRIMARY KEY AUTOINCREMENT,
	referencia VARCHAR(20),
	nombre VARCHAR(80),
	descripcion VARCHAR(255),
	observaciones VARCHAR(255),
	fechaAlta DATETIME,
	estado VARCHAR(12) DEFAULT 'abierto'
);

CREATE TABLE TAREA (
	idTarea INTEGER PRIMARY KEY AUTOINCREMENT,
	idProyecto INTEGER,
	referencia VARCHAR(20),
	nombre VARCHAR(80),
	descripcion VARCHAR(255),
	observaciones VARCHAR(255),
	estimacionHoras INTEGER,
	fechaAlta DATETIME,
	estado VARCHAR(12) DEFAULT 'abierta'
);

CREATE TABLE TIEMPO (
	idTiempo INTEGER PRIMARY KEY AUTOINCREMENT,
	idTarea INTEGER,
	fecha DATETIME,
	minutos INTEGER
);
