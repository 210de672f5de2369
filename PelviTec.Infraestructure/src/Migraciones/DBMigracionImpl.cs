/*
 * Keeps the migrator that the factory built for one set of connection parameters, so later calls
 * can ask for its outcome.
 */
using PelviTec.Common.Contractos.Migraciones;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Parametros.ConexionBaseDatos;

namespace PelviTec.Infraestructure.Migraciones
{
    public class DBMigracionImpl : IDBMigracionImpl
    {
        private DBMigracionFactory _dbMigrationFactory;
        private IDBMigracion _dbmigration = null;

        public DBMigracionImpl()
        {
            _dbMigrationFactory = new DBMigracionFactory();
        }
        public void migration(ParametrosDBConexion parametros)
        {
            // With null parameters nothing runs, and the migrator stored earlier, possibly null,
            // stays in place.
            if (parametros != null)
            {
                _dbmigration = _dbMigrationFactory.ApplyMigrations(parametros.ConexionStrings, parametros.TipoDB);
            }
        }

        /// <summary>
        /// Needs migration to have stored a migrator first; the answer, or the exception, comes
        /// from that migrator.
        /// </summary>
        public bool isCorrect()
        {
            return this._dbmigration.isSuccessful();
        }

        public int countTable()
        {
            return this._dbmigration.countTable();
        }

        private void addAttributeMigracion(string connectionString, TipoDB tipoDB)
        {
            _dbMigrationFactory.ApplyMigrations(connectionString, tipoDB);
        }
    }
}
