using System;

namespace PelviTec.Common.Enumeradores
{
    public static class TipoDBParse
    {
        /// <summary>
        /// Convierte el texto de la configuracion (Sqlite, Mysql o SqlServer) en TipoDB
        /// </summary>
        public static TipoDB TipoDBParseStringToObject(this string tipoDB)
        {
            switch (tipoDB)
            {
                case nameof(TipoDB.Sqlite):
                    return TipoDB.Sqlite;
                case nameof(TipoDB.Mysql):
                    return TipoDB.Mysql;
                case nameof(TipoDB.SqlServer):
                    return TipoDB.SqlServer;
                default:
                    throw new Exception("Tipo de base de datos no permitida.");
            }
        }
    }
}
