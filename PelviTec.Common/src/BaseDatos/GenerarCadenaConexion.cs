/*
 * Builds a database connection from a loaded Configuracion. It copies the BD settings and the
 * database folder from RutaArchivos into ParametrosDBConexion, turns the type string into TipoDB,
 * and passes both to DBConexion.getIDbConnection, which returns a connection that has not been
 * opened yet.
 */
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Common.Model.Parametros.ConexionBaseDatos;

using System;
using System.Data;

namespace PelviTec.Common.BaseDatos
{
    /// <summary>
    /// Generar cadena de conexion a la DB
    /// </summary>
    public class GenerarCadenaConexion
    {

        /// <summary>
        /// Genera la cadena de conexion a la base de datos
        /// </summary>
        /// <param name="configuracion"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static IDbConnection generar(Configuracion configuracion)
        {
            if (configuracion == null)
            {
                throw new Exception("Archivo de configuracion no valido o nulo");
            }

            // NombreBaseDatosSqlite is left unset, so SQLite uses CadenaConexionBD.sqlDbFileName
            // inside PathSqlite.
            ParametrosDBConexion parametrosDBConexion = new ParametrosDBConexion()
            {
                DataSource = configuracion.BD.Host,
                Puerto = configuracion.BD.Puerto,
                BaseDatos = configuracion.BD.BaseDatos,
                Usuario = configuracion.BD.Usuario,
                Password = configuracion.BD.Password,
                PathSqlite = configuracion.RutaArchivos.RutaBD,
                TipoDB = Enumeradores.TipoDBParse.TipoDBParseStringToObject(configuracion.BD.TipoDB)
            };

            // A type with no case in the switch throws.
            return DBConexion.getIDbConnection(parametrosDBConexion.TipoDB, parametrosDBConexion);
        }


    }
}
