/*
 * Picks the SqlKata compiler that writes queries in the SQL dialect of the given TipoDB; each
 * repository calls it when building a QueryFactory over the connection DBConexion opens for the
 * same TipoDB.
 */
using PelviTec.Common.Enumeradores;
using SqlKata.Compilers;

namespace PelviTec.Infraestructure.Persistencia
{
    public class KataCompilerFactory
    {
        public static Compiler selectDB(TipoDB tipoBD)
        {
            Compiler compiler = null;
            switch (tipoBD)
            {
                case TipoDB.SqlServer:
                    compiler = new SqlServerCompiler
                    {
                        UseLegacyPagination = true
                    };
                    break;

                case TipoDB.Mysql:
                    compiler = new MySqlCompiler();
                    break;

                case TipoDB.Sqlite:
                    compiler = new SqliteCompiler();
                    break;
            }
            // A TipoDB value with no matching case returns null.
            return compiler;
        }
    }
}
