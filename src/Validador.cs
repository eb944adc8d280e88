/*
 * Checks form field texts before saving, with one static method per kind of field. Each returns
 * true when the value passes, and false with a message in txtError otherwise. txtError is left
 * untouched on success, so a caller can reuse one variable across checks and read it only after a
 * false result. Every check calls Trim on the input, so a null string raises an exception instead
 * of failing the check.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ELVARIO
{
    /// <summary>
    /// Clase de validación de formularios
    /// </summary>
    public class Validador
    {
    
        // constructor
        public Validador()
        {                  
        }

        /// <summary>
        /// Only checks presence: any non-blank id passes whatever its content, and with requerido
        /// false even a blank one passes.
        /// </summary>
        public static bool testId(ref string txtError, string cadena, bool requerido, string strItem)
        {
                     
            if (requerido && cadena.Trim().Equals(""))
            {
                txtError = "El número de "+strItem+ " es obligatorio";
                return false;
            }
            return true;            
        } // testId

        public static bool testReferenciaTarea(ref string txtError, int idTarea, string cadena, bool esNuevo, bool requerido)
        {
            if (requerido && cadena.Trim().Equals(""))
            {
                txtError = "La referencia es obligatoria";
                return false;
            }
            else
            {
                // A blank reference that is not required is not returned early, so it still
                // reaches the uniqueness lookups below.
                if (esNuevo)
                {
                    // For a new task, any existing task with the trimmed reference is a clash.
                    if (Tarea.dbExisteReferenciaTarea(cadena.Trim()))
                    {
                        txtError = "La referencia '" + cadena.Trim() + "' ya existe";
                        return false;
                    }
                }
                else
                {
                    // For an edited task the lookup also receives idTarea, and a true result is
                    // reported as the reference belonging to another task.
                    if (Tarea.dbExisteReferenciaDuplicada(idTarea,cadena.Trim()))
                    {
                        txtError = "La referencia '" + cadena.Trim() + "' ya existe para otra tarea";
                        return false;
                    }
                }
            }
            return true;                    
        } // testReferenciaTarea

        /// <summary>
        /// Follows the same flow as testReferenciaTarea, using the Proyecto lookups and idProyecto
        /// instead.
        /// </summary>
        public static bool testReferenciaProyecto(ref string txtError, int idProyecto, string cadena, bool esNuevo, bool requerido)
        {
            if (requerido && cadena.Trim().Equals(""))
            {
                txtError = "La referencia es obligatoria";
                return false;
            }
            else
            {
                if (esNuevo)
                {
                    if (Proyecto.dbExisteReferenciaProyecto(cadena.Trim()))
                    {
                        txtError = "La referencia '" + cadena.Trim() + "' ya existe";
                        return false;
                    }
                }
                else
                {
                    if (Proyecto.dbExisteReferenciaDuplicada(idProyecto,cadena.Trim()))
                    {
                        txtError = "La referencia '" + cadena.Trim() + "' ya existe para otro proyecto";
                        return false;
                    }
                }
            }
            return true;                    
        } // testReferenciaProyecto
        
        public static bool testNombre(ref string txtError, string cadena, bool requerido, string strItem)
        {
            if (requerido && cadena.Trim().Equals(""))
            {
                txtError = "El nombre de "+strItem +" es obligatorio";
                return false;
            }
            return true;
        }

        public static bool testDescripcion(ref string txtError, string cadena, bool requerido)
        {
            if (requerido && cadena.Trim().Equals(""))
            {
                txtError = "La descripción es obligatoria";
                return false;
            }
            return true;
        }

        public static bool testObservaciones(ref string txtError, string cadena, bool requerido)
        {
            if (requerido && cadena.Trim().Equals(""))
            {
                txtError = "Las observaciones son obligatorias";
                return false;
            }
            return true;
        }

		public static bool testValorNumericoA(ref string txtError, string cadena, bool requerido, string strItem)
        {
            if (requerido && cadena.Trim().Equals(""))
            {
                txtError = "La " + strItem+" es obligatoria";                
                return false;
            }
			else if (cadena.Trim().Equals(""))
			{
				// An empty value that is not required passes without the digit test.
				return true;
			}
            else if ( !System.Text.RegularExpressions.Regex.IsMatch(cadena.Trim(), @"^[0-9]*$"))
            {
                // The pattern accepts only the characters 0 to 9 after trimming, so "007" passes,
                // while "-3", "1.5" and "1 000" fail because of the sign, the separator or the
                // inner space.
                txtError = "La " + strItem + " sólo puede contener dígitos";                
				return false;
            }
            return true;
        }

		/// <summary>
		/// Only checks presence; the content of the state text is not compared against any list.
		/// </summary>
		public static bool testEstado(ref string txtError, string cadena, bool requerido)
		{
			if (requerido && cadena.Trim().Equals(""))
			{
				txtError = "Es obligatorio determinar el estado";                
				return false;
			}			
			return true;
		}
    } // validador
}// ns
