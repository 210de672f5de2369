namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Indicar el tipo de base de datos a emplear
    /// </summary>
    public enum TipoDB
    {
        /// <summary>
        /// DBConexion supports only these three types. Any other value throws "Tipo de base de
        /// datos no permitida."
        /// </summary>
        Sqlite,
        Mysql,
        SqlServer
    }
}
