/*
 * Runs FluentMigrator migrations against a SQLite database given by a connection string. up()
 * builds a fresh service provider that finds the migrations in this assembly, resolves the runner
 * in a scope and migrates to the latest version. The runner and a success flag stay in fields
 * after the provider is disposed, and isSuccessful and countTable read them, so up() must run
 * first.
 */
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
        /// Set by this instance's run; once true it stays true.
        /// </summary>
        private bool _result = false;
        private readonly string _connectionString;
        /// <summary>
        /// The runner of this instance's last run.
        /// </summary>
        private IMigrationRunner _runner;
        public DBFluentMigracionSqlite(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void up()
        {
            using (var serviceProvider = CreateServices())
            using (var scope = serviceProvider.CreateScope())
            {
                UpdateDatabase(scope.ServiceProvider);
            }
        }

        private ServiceProvider CreateServices()
        {
            // Passing false skips scope validation when the provider is built.
            return new ServiceCollection()
            .AddFluentMigratorCore()
            .ConfigureRunner(rb => rb
                .AddSQLite()
                .WithGlobalConnectionString(_connectionString)
                .ScanIn(typeof(DBFluentMigracionSqlite).Assembly).For.Migrations())
            .AddLogging(lb => lb.AddFluentMigratorConsole())
            .BuildServiceProvider(false);
        }

        private void UpdateDatabase(IServiceProvider serviceProvider)
        {
            try
            {
          
                _runner = serviceProvider.GetRequiredService<IMigrationRunner>();
                // The flag is set only when this run finishes and the loader finds at least one
                // migration class; if none are found it stays false even though nothing failed.
                _runner.MigrateUp();
                // Verificar si se ejecutaron migraciones
                if (_runner.MigrationLoader.LoadMigrations().Count() > 0)
                {
                    _result = true;
                }
            }
            catch (Exception ex)
            {
                // Rethrowing with a bare throw keeps the original stack trace for the caller of
                // up().
                Log.Error(ex, "{Mensaje}", ex.Message);
                throw;
            }
        }

        public bool isSuccessful()
        {
            bool result = true;
            // A false flag raises an exception instead of returning false, so a normal return is
            // always true.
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

        public int countTable()
        {
            // Returns the number of migrations the loader finds, read through the runner of the
            // last run.
            return _runner.MigrationLoader.LoadMigrations().Count();
        }

    }
}
