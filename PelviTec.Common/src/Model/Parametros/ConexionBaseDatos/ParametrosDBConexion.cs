using PelviTec.Common.Enumeradores;

namespace PelviTec.Common.Model.Parametros.ConexionBaseDatos
{
    /// <summary>
    /// Parametros de conexion a la base de datos
    /// </summary>
    public class ParametrosDBConexion
    {
        /// <summary>
        /// Mismo archivo que usa la bitacora SQLite de la consola
        /// </summary>
        public const string NOMBRE_DB_SQLITE = "AlsaZa.db";

        public string DataSource { get; set; }
        public string Puerto { get; set; }
        public string BaseDatos { get; set; }
        public string Usuario { get; set; }
        public string Password { get; set; }
        public string PathSqlite { get; set; }
        public string NombreBaseDatosSqlite { get; set; }
        public string ConexionStrings { get; set; }
        public TipoDB TipoDB { get; set; }
    }
}
