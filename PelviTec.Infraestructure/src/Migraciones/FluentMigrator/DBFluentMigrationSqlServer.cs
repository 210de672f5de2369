using PelviTec.Common.Contractos.Migraciones;
using FluentMigrator.Infrastructure;
using FluentMigrator.Runner;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using System;
using System.Linq;

namespace PelviTec.Infraestructure.Migraciones.FluentMigrator
{
    /// <summary>
    /// SQL Server counterpart of the MySQL class. Each instance keeps its own runner and flag.
    /// </summary>
    public class DBFluentMigrationSqlServer : IDBMigracion
    {
        /// <summary>
        /// Becomes true after a run of this instance that finds any migration.
        /// </summary>
        private bool _result = false;

        private readonly string _connectionString;
        /// <summary>
        /// Null until up() has completed the lookup; isSuccessful and countTable need it to be set.
        /// </summary>
        private IMigrationRunner _runner;
        public DBFluentMigrationSqlServer(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void up()
        {
            // A new provider is built on every call, so repeated calls create fresh runners, and
            // the instance keeps the last one.
            using (var serviceProvider = CreateServices())

            // Put the database update into a scope to ensure
            // that all resources will be disposed.
            using (var scope = serviceProvider.CreateScope())
                UpdateDatabase(scope.ServiceProvider);
        }

        /// <summary>
        /// Configure the dependency injection services
        /// </summary>
        private ServiceProvider CreateServices()
        {
            // Scope validation is off (false), matching the MySQL setup.
            return new ServiceCollection()
                // Add common FluentMigrator services
                .AddFluentMigratorCore()
                .ConfigureRunner(rb => rb
                    // Add SQL Server support to FluentMigrator
                    .AddSqlServer()
                    // Set the connection string
                    .WithGlobalConnectionString(_connectionString)

                    // Define the assembly containing the migrations

                    .ScanIn(typeof(DBFluentMigrationSqlServer).Assembly).For.Migrations())
                // Enable logging to console in the FluentMigrator way

                .AddLogging(lb => lb.AddFluentMigratorConsole())
                // Build the service provider
                .BuildServiceProvider(false);
        }

        /// <summary>
        /// Update the database
        /// </summary>
        private void UpdateDatabase(IServiceProvider serviceProvider)
        {
            try
            {

                // Instantiate the runner
                _runner = serviceProvider.GetRequiredService<IMigrationRunner>();
                // Execute the migrations
                _runner.MigrateUp();
                // Reflects the migrations available in the assembly, not the ones that were
                // applied, so a fully migrated database still sets the flag.
                var migrations = _runner.MigrationLoader.LoadMigrations();

                if (migrations.Count() > 0)
                {
                    _result = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack; the rethrow keeps the original stack
                // for callers.
                Log.Error(ex, "{Mensaje}", ex.Message);
                throw;
            }
            
        }


        /// <summary>
        /// Throws when up() has not succeeded, so callers must catch an exception rather than test
        /// for false.
        /// </summary>
        public bool isSuccessful()
        {
            bool isSuccessful = true;
            if (!_result)
            {
                isSuccessful = false;
                throw new Exception("Ocurrio un error: ");
            }

            var migrations = _runner.MigrationLoader.LoadMigrations();

            if (migrations.Count() > 0)
            {
            }

            return isSuccessful;
        }

        /// <summary>
        /// Counts the discovered migration versions (1, 3 and 5 gives 3), not the database tables.
        /// </summary>
        public int countTable()
        {
            return _runner.MigrationLoader.LoadMigrations().Count();
        }
    }
}
