/*
 * Chooses the migration runner for a database kind and runs its migrations right away, so the
 * caller gets back an object whose up() has already finished.
 */
using PelviTec.Common.Contractos.Migraciones;
using PelviTec.Common.Enumeradores;
using PelviTec.Infraestructure.Migraciones.FluentMigrator;
using System;

namespace PelviTec.Infraestructure.Migraciones
{
    /// <summary>
    /// Fabrica de migración de base dato
    /// </summary>
    public class DBMigracionFactory
    {
        /// <summary>
        /// Exceptions thrown by up() reach the caller, and in that case no object is returned.
        /// </summary>
        public IDBMigracion ApplyMigrations(string connectionString, TipoDB typeDB)
        {
            IDBMigracion iDBMigracion = null;
            switch (typeDB)
            {
                case TipoDB.Sqlite:
                    iDBMigracion = new DBFluentMigracionSqlite(connectionString);
                    iDBMigracion.up();
                    break;

                case TipoDB.Mysql:
                    iDBMigracion = new DBFluentMigrationMysql(connectionString);
                    iDBMigracion.up();
                    break;

                case TipoDB.SqlServer:
                    iDBMigracion = new DBFluentMigrationSqlServer(connectionString);
                    iDBMigracion.up();
                    break;

                // Any TipoDB value without a case, such as a newly added one, ends here with a
                // plain Exception.
                default:
                    throw new Exception("Tipo de base de datos no permitida");
            }
            return iDBMigracion;
        }
    }
}
