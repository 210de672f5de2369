using PelviTec.Common.Contractos.Migraciones;
using FluentMigrator.Runner;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using System;
using System.Linq;

namespace PelviTec.Infraestructure.Migraciones.FluentMigrator
{
    /// <summary>
    /// Implementación de IDbmigracion
    /// </summary>
    public class DBFluentMigracionSqlite : IDBMigracion
    {
        /// <summary>
        /// Static, so the result is shared by every instance and once true stays true for the
        /// process.
        /// </summary>
        private static bool _result = false;
        private readonly string _connectionString;
        /// <summary>
        /// Static runner; the last instance to migrate replaces it for all instances.
        /// </summary>
        private static IMigrationRunner _runner;
        public DBFluentMigracionSqlite(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void up()
        {
            var serviceProvider = CreateServices();
            using (var scope = serviceProvider.CreateScope())
            {
                UpdateDatabase(scope.ServiceProvider);
            }
        }

        /// <summary>
        /// The provider is built without scope validation, and the runner scans this assembly, so
        /// every migration class in it is applied to SQLite.
        /// </summary>
        private IServiceProvider CreateServices()
        {
            return new ServiceCollection()
            .AddFluentMigratorCore()
            .ConfigureRunner(rb => rb
                .AddSQLite()
                .WithGlobalConnectionString(_connectionString)
                .ScanIn(typeof(DBFluentMigracionSqlite).Assembly).For.Migrations())
            .AddLogging(lb => lb.AddFluentMigratorConsole())
            .BuildServiceProvider(false);
        }

        private static void UpdateDatabase(IServiceProvider serviceProvider)
        {
            try
            {
          
                _runner = serviceProvider.GetRequiredService<IMigrationRunner>();
                _runner.MigrateUp();
                // Verificar si se ejecutaron migraciones
                if (_runner.MigrationLoader.LoadMigrations().Count() > 0)
                {
                    _result = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown after logging, so _result keeps its prior value.
                Log.Error(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Throws instead of returning false when no successful run has been recorded.
        /// </summary>
        public bool isSuccessful()
        {
            bool result = true;
            if (!_result)
            {
                result = false;
                throw new Exception("Ocurrio un error: ");
            }
            if (_runner.MigrationLoader.LoadMigrations().Count() > 0)
            {
            }

            return result;
        }

        /// <summary>
        /// Counts the migrations defined in the assembly, not database tables; throws if up has
        /// never run, because the runner is still null.
        /// </summary>
        public int countTable()
        {
            int count = 0;
            count = _runner.MigrationLoader.LoadMigrations().Count();
            return count;
        }

    }
}
