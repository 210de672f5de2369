using PelviTec.Common.Model.Parametros.ConexionBaseDatos;
using PelviTec.Common.Seguridad;

using System;

namespace PelviTec.Common.BaseDatos
{
    /// <summary>
    /// Cadenas de conexion a base de datos
    /// </summary>
    public class CadenaConexionBD
    {
        /// <summary>
        /// This is static and settable, so changing it changes the file name that the SQLite
        /// overloads below build into every connection string that names no other file.
        /// </summary>
        public static String sqlDbFileName { get; set; } = ParametrosDBConexion.NOMBRE_DB_SQLITE;

        /// <summary>
        /// Obtener cadena de conexion de mysql
        /// </summary>
        /// <param name="parametros"></param>
        /// <returns></returns>
        public static string ConnectionStringMysql(ParametrosDBConexion parametros)
        {
            // The password is stored encrypted and is decrypted only here, when the string is
            // built. The builder quotes it, so a ';' or '=' inside the password stays in that key.
            String cadenaConexion = "Server=" + parametros.DataSource + ";Database=" + parametros.BaseDatos + ";port=" + parametros.Puerto + ";User Id=" + parametros.Usuario + ";Pooling=True;default command timeout=200000;tablecache=true;MinimumPoolSize=10;maximumpoolsize=50;";
            var builder = new MySql.Data.MySqlClient.MySqlConnectionStringBuilder(cadenaConexion) { Password = EncryptAES.DecryptKey(parametros.Password) };

            return builder.ConnectionString;
        }

        /// <summary>
        /// Obtener cadena de conexion de Sql Server
        /// </summary>
        /// <param name="parametros"></param>
        /// <returns></returns>
        public static string ConnectionStringSqlServer(ParametrosDBConexion parametros)
        {
            // The builder quotes each value, so special characters in the decrypted password stay
            // inside the Password key.
            System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();

            builder.DataSource = parametros.DataSource;
            builder.UserID = parametros.Usuario;
            builder.Password = EncryptAES.DecryptKey(parametros.Password);
            builder.InitialCatalog = parametros.BaseDatos;
            // ConnectTimeout is in seconds, so 100000 means about 27.8 hours before a failed
            // connection attempt gives up.
            builder.AsynchronousProcessing = true;
            builder.MultipleActiveResultSets = true;
            builder.ConnectTimeout = 100000;

            return builder.ConnectionString;
        }

        /// <summary>
        /// Obtener cadena de conexion de Oracle
        /// </summary>
        /// <param name="parametros"></param>
        /// <returns></returns>
        public static string ConnectionStringOracle(ParametrosDBConexion parametros)
        {
            // No method in DBConexion calls this. TipoDB has no Oracle member.
            String cadenaConexion = "Data Source=" + parametros.DataSource + ";Database=" + parametros.BaseDatos + ";port=" + parametros.Puerto + ";User Id=" + parametros.Usuario + ";password=" + EncryptAES.DecryptKey(parametros.Password) + ";";

            return cadenaConexion;
        }

        /// <summary>
        /// Obtener cadena de conexion de SQLite
        /// </summary>
        /// <param name="pathDB"></param>
        /// <returns></returns>
        public static string ConnectionStringSqlite(string pathDB)
        {
            // FailIfMissing=True makes Open throw when the file does not exist, so the database
            // file must be created before the first connection. The path and file name are joined
            // with a backslash, the Windows separator.
            String cadenaConexion = "Data Source=" + pathDB + "\\" + sqlDbFileName + ";Version=3; Synchronous=Normal;FailIfMissing=True; Journal Mode=Wal;  Pooling=True;Max Pool Size=10; ";

            return cadenaConexion;
        }


        /// <summary>
        /// Obtener cadena de conexion de SQLite
        /// </summary>
        /// <param name="pathDB"></param>
        /// <returns></returns>
        public static string ConnectionStringSqlite(string pathDB, String nombreBD)
        {
            // Without a name the static default file is used, as in the overload above.
            String cadenaConexion = "Data Source=" + pathDB + "\\" + (nombreBD ?? sqlDbFileName) + ";Version=3; Synchronous=Normal;FailIfMissing=True; Journal Mode=Wal;  Pooling=True;Max Pool Size=10; ";

            return cadenaConexion;
        }


    }
}
