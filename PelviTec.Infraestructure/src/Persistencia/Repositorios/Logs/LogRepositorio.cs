/*
 * Reads and clears the Logs table, offering blocking and async forms of the same operations. Each
 * call builds its own connection with DBConexion from the TipoDB and the injected connection
 * string. It pairs that connection with a QueryFactory using KataCompilerFactory's compiler and
 * runs a single statement in a transaction that it commits. Most methods log a failure and rethrow
 * it. getAllAsync instead swallows errors after logging them and returns null, and it also closes
 * the injected connection on exit.
 */
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Logs;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using Serilog;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.Persistencia.Repositorios.Logs
{
    public class LogRepositorio : ILogRepositorio
    {
        /// <summary>
        /// Its ConnectionString feeds DBConexion; only getAllAsync also acts on this object
        /// directly, by closing it.
        /// </summary>
        private readonly IDbConnection _dbConnection;
        private readonly TipoDB _tipoDB;

        public LogRepositorio(IDbConnection dbConnection, TipoDB tipoDB)
        {
            _dbConnection = dbConnection;
            _tipoDB = tipoDB;
        }

        /// <summary>
        /// A blocking counterpart of deleteAllAsync: removes every Logs row and returns false when
        /// the table was already empty.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Logs");
                        // Open blocks the calling thread until the connection is ready, unlike
                        // OpenAsync in the async methods.
                        conexion.Open();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            resultado = query.Delete(transaccion);
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                throw;
            }
            // Delete returns the number of removed rows, so any removed row gives true.
            return resultado >= 1;
        }

        public async Task<bool> deleteAllAsync()
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Logs");
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            resultado = await query.DeleteAsync(transaccion);
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                throw;
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Compares id with the id column and returns null when no row matches, since
        /// FirstOrDefault then yields null.
        /// </summary>
        public Common.Entidades.Logs get(string id)
        {
            Common.Entidades.Logs obj = null;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Logs").Where("id", id);
                        conexion.Open();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            obj = query.FirstOrDefault<Common.Entidades.Logs>(transaccion);
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                throw;
            }

            return obj;
        }

        /// <summary>
        /// A blocking read of all Logs rows; an empty table gives an empty sequence.
        /// </summary>
        public IEnumerable<Common.Entidades.Logs> getAll()
        {
            IEnumerable<Common.Entidades.Logs> obj = null;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Logs");
                        conexion.Open();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            obj = query.Get<Common.Entidades.Logs>(transaccion);
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                throw;
            }
            return obj;
        }

        /// <summary>
        /// Unlike the other methods, this one never rethrows: any exception is logged and the
        /// method returns null instead of a sequence.
        /// </summary>
        public async Task<IEnumerable<Common.Entidades.Logs>> getAllAsync()
        {
            IEnumerable<Common.Entidades.Logs> obj = null;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Logs");
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            obj = await query.GetAsync<Common.Entidades.Logs>(transaccion);
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException e)
            {
                // The message and the stack go to the log; the caller gets null.
                Log.Error(e, "TimeoutException | {Mensaje}", e.Message);
            }
            catch (SqlException e)
            {
                // Catch order matters: the general Exception handler must come last, or C# rejects
                // the more specific handlers as unreachable.
                Log.Error(e, "SqlException | {Mensaje}", e.Message);
            }
            catch (Exception e)
            {
                Log.Error(e, "Exception | {Mensaje}", e.Message);
            }
            finally
            {
                // Closes the injected _dbConnection, not conexion, which its using block has
                // already disposed; this runs after success and after each caught error.
                _dbConnection.Close();
            }
            // obj is still null when a catch ran, because the assignment from GetAsync never
            // completed.
            return obj;
        }
    }
}
