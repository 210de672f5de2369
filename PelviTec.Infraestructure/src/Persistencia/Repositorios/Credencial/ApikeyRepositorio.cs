/*
 * Reads and writes API keys in the Apikey table, with rows found by their Email column. Each
 * method gets a fresh connection from DBConexion using the TipoDB and the injected connection's
 * string. It builds a QueryFactory with the compiler from KataCompilerFactory, opens the
 * connection, and runs one statement inside a transaction that it then commits. Write methods
 * report whether at least one row was affected. Any failure is logged through Serilog and rethrown
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Credencial;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using Serilog;
using SqlKata.Execution;

namespace PelviTec.Infraestructure.Persistencia.Repositorios.Credencial
{
    public class ApikeyRepositorio : IApikeyRepositorio
    {
        /// <summary>
        /// Only its ConnectionString is read here; the connection object itself is never opened by
        /// this class.
        /// </summary>
        private readonly IDbConnection _dbConnection;
        /// <summary>
        /// Chooses both the connection DBConexion builds and the SQL compiler, so both follow one
        /// setting.
        /// </summary>
        private readonly TipoDB _tipoDB;

        public ApikeyRepositorio(IDbConnection dbConnection, TipoDB tipoDB)
        {
            _dbConnection = dbConnection;
            _tipoDB = tipoDB;
        }

        public async Task<bool> addAsync(Apikey obj)
        {
            var resultado = 0;
            try
            {
                // The nested using blocks dispose the transaction, factory and connection in
                // reverse order when the block ends, including when the query throws.
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Apikey");
                        // ADO.NET needs an open connection before BeginTransaction, so the
                        // connection is opened after the query is built but before the transaction
                        // starts.
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Only Email and ApiKey are copied from obj into the object whose
                            // properties SqlKata turns into insert columns, so nothing else set on
                            // obj is written.
                            resultado = await query.InsertAsync(new Apikey
                            {
                                Email = obj.Email,
                                ApiKey = obj.ApiKey
                            }, transaccion);
                            // If Commit is not reached, disposing the transaction rolls the insert
                            // back.
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                // A bare throw keeps the original stack trace, so the caller receives the database
                // exception itself.
                throw;
            }
            // InsertAsync returns the affected row count; a single inserted row gives 1 and so
            // true.
            return resultado >= 1;
        }

        /// <summary>
        /// Has no Where clause, so every Apikey row is deleted; an already empty table deletes 0
        /// rows and returns false.
        /// </summary>
        public async Task<bool> deleteAllAsync()
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Apikey");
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
        public async Task<bool> deleteAsync(Apikey obj)
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        // Matches on Email alone; if several rows share that email, all of them
                        // are removed and the result is true.
                        var query = db.Query("Apikey").Where("Email", obj.Email);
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
        /// Returns false when no row has the given Email, because UpdateAsync then reports 0
        /// affected rows.
        /// </summary>
        public async Task<bool> updateApiKeyAsync(string Email,string Apikey)
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Apikey").Where("Email", Email);
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // The anonymous object lists only ApiKey, so the update sets that
                            // single column and leaves Email untouched.
                            resultado = await query.UpdateAsync(new
                            {
                                ApiKey = Apikey
                            }, transaccion);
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
        public async Task<IEnumerable<Apikey>> getAllAsync()
        {
            IEnumerable<Apikey> obj;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Apikey");
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            obj = await query.GetAsync<Apikey>(transaccion);
                            // Commit here only ends the transaction used for the read; nothing is
                            // changed.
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
        /// The id parameter is matched against the Email column; null when no row has it.
        /// </summary>
        public async Task<Apikey> getAsync(string id)
        {
            Apikey obj;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Apikey").Where("Email", id);
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // With no ordering on the query, the database decides which row comes
                            // back when several share one email.
                            obj = await query.FirstOrDefaultAsync<Apikey>(transaccion);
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
        /// Same as updateApiKeyAsync, with the email and key taken from obj.
        /// </summary>
        public async Task<bool> updateAsync(Apikey obj)
        {
            return await updateApiKeyAsync(obj.Email, obj.ApiKey);
        }
    }
}
