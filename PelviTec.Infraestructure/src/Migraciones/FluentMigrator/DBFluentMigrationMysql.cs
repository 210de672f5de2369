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
    /// Runs every FluentMigrator migration found in this assembly against MySQL. Each instance
    /// keeps its own runner and result flag.
    /// </summary>
    public class DBFluentMigrationMysql : IDBMigracion
    {
        /// <summary>
        /// Set only after a migration run that found at least one migration; it is never reset to
        /// false.
        /// </summary>
        private bool _result = false;

        private readonly string _connectionString;
        /// <summary>
        /// Assigned by UpdateDatabase; isSuccessful and countTable dereference it, so calling them
        /// before up() throws NullReferenceException.
        /// </summary>
        private IMigrationRunner _runner;
        public DBFluentMigrationMysql(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Applies every pending migration in version order (1, 3, 5). Exceptions from the runner
        /// are logged and rethrown.
        /// </summary>
        public void up()
        {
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
            // Passing false to BuildServiceProvider skips scope validation, so scoped services may
            // be resolved from the root provider.
            return new ServiceCollection()
                // Add common FluentMigrator services
                .AddFluentMigratorCore()
                .ConfigureRunner(rb => rb
                    // Add MySQL support to FluentMigrator
                    .AddMySql5()
                    // Set the connection string
                    .WithGlobalConnectionString(_connectionString)

                    // Define the assembly containing the migrations

                    .ScanIn(typeof(DBFluentMigrationMysql).Assembly).For.Migrations())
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
                // Counts the migrations discovered in the assembly, not the ones applied in this
                // run, so the flag is true even when nothing was pending.
                var migrations = _runner.MigrationLoader.LoadMigrations();

                if (migrations.Count() > 0)
                {
                    _result = true;
                }
            }
            catch (Exception ex)
            {
                // The exception goes with its stack; its text is a property, not the template.
                Log.Error(ex, "{Mensaje}", ex.Message);
                throw;
            }
            
        }


        /// <summary>
        /// Throws instead of returning false when up() never succeeded; the only value it can
        /// return is true.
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
        /// Returns the number of migration classes found (three here), not the number of tables in
        /// the database.
        /// </summary>
        public int countTable()
        {
            return _runner.MigrationLoader.LoadMigrations().Count();
        }
    }
}
