using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Parametros.ConexionBaseDatos;

using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SqlClient;

namespace PelviTec.Common.BaseDatos
{
    /// <summary>
    /// Conexiones a base de datos 
    /// </summary>
    public class DBConexion
    {

        /// <summary>
        /// Obtener conexion a la base de datos de la conexion indicada por el usuario
        /// </summary>
        /// <param name="baseDatos"></param>
        /// <param name="cadenaConexion"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static DbConnection GetConnection(TipoDB baseDatos, String cadenaConexion)
        {
            DbConnection dbConecction = null;

            switch (baseDatos)
            {
                case TipoDB.Sqlite:
                    dbConecction = new SQLiteConnection(cadenaConexion);

                    break;

                case TipoDB.Mysql:
                    dbConecction = new MySql.Data.MySqlClient.MySqlConnection(cadenaConexion);

                    break;

                case TipoDB.SqlServer:
                    dbConecction = new SqlConnection(cadenaConexion);

                    break;

                default:
                    // Any TipoDB value that is not listed, such as an out-of-range cast, throws
                    // instead of returning null.
                    throw new Exception("Tipo de base de datos no permitida.");
            }

            return dbConecction;
        }


        /// <summary>
        /// Obtener conexion a la base de datos de la conexion indicada por el usuario
        /// </summary>
        /// <param name="baseDatos"></param>
        /// <param name="cadenaConexion"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static IDbConnection getIDbConnection(TipoDB baseDatos, ParametrosDBConexion parametrosSqlConnection)
        {

            DbConnection dbConecction = null;
            // The string is built before the switch runs, so an unsupported type throws from
            // GetCadenaConexion and the default case below is never reached.
            String cadenaConexion = GetCadenaConexion(baseDatos, parametrosSqlConnection);

            switch (baseDatos)
            {
                case TipoDB.Sqlite:
                    dbConecction = new SQLiteConnection(cadenaConexion);

                    break;

                case TipoDB.Mysql:
                    dbConecction = new MySql.Data.MySqlClient.MySqlConnection(cadenaConexion);

                    break;

                case TipoDB.SqlServer:
                    dbConecction = new SqlConnection(cadenaConexion);

                    break;

                default:
                    throw new Exception("Tipo de base de datos no permitida.");
            }

            return dbConecction;
        }


        /// <summary>
        /// Obtener conexion a la base de datos de la conexion indicada por el usuario
        /// </summary>
        /// <param name="baseDatos"></param>
        /// <param name="cadenaConexion"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string GetCadenaConexion(TipoDB baseDatos, ParametrosDBConexion parametrosSqlConnection)
        {
            string cadenaConnection = "";

            switch (baseDatos)
            {
                case TipoDB.Sqlite:
                    // Without NombreBaseDatosSqlite the file name comes from
                    // CadenaConexionBD.sqlDbFileName.
                    cadenaConnection = CadenaConexionBD.ConnectionStringSqlite(parametrosSqlConnection.PathSqlite, parametrosSqlConnection.NombreBaseDatosSqlite);

                    break;

                case TipoDB.Mysql:
                    cadenaConnection = CadenaConexionBD.ConnectionStringMysql(parametrosSqlConnection);

                    break;

                case TipoDB.SqlServer:
                    cadenaConnection = CadenaConexionBD.ConnectionStringSqlServer(parametrosSqlConnection);

                    break;

                default:
                    throw new Exception("Tipo de base de dato no permitida.");
            }

            return cadenaConnection;
        }
    }
}
