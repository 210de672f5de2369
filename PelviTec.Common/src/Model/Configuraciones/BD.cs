namespace PelviTec.Common.Model.Configuraciones
{
    /// <summary>
    /// Conexion a la base de datos; Password va cifrado con EncryptAES y TipoDB es Sqlite, Mysql o SqlServer
    /// </summary>
    public class BD
    {
        public string Host { get; set; }
        public string Puerto { get; set; }
        public string BaseDatos { get; set; }
        public string Usuario { get; set; }
        public string Password { get; set; }
        public string TipoDB { get; set; }
    }
}
