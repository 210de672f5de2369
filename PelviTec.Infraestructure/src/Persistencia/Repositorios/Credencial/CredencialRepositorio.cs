/*
 * Stores and reads user credentials in the Credencial table through SqlKata, keyed by the Email
 * column: every lookup, delete and update filters on it. Each method opens its own connection from
 * the stored connection string and picks a compiler for the configured database type. It then runs
 * one statement inside its own transaction and commits, so no state is shared between calls.
 * Errors are logged and rethrown. Write methods return true only when at least one row was
 * affected, and reads return the fetched rows or null.
 */
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Credencial;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using PelviTec.Infraestructure;
using Serilog;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.Persistencia.Repositorios.Credencial
{
    public class CredencialRepositorio : ICredencialRepositorio
    {
        /// <summary>
        /// Only its ConnectionString is used; every method opens a separate connection from it.
        /// </summary>
        private readonly IDbConnection _dbConnection;
        /// <summary>
        /// Drives both the connection type and the SqlKata compiler, so the dialect matches the
        /// database.
        /// </summary>
        private readonly TipoDB _tipoDB;


        public CredencialRepositorio(IDbConnection dbConnection, TipoDB tipoDB)
        {
            _dbConnection = dbConnection;
            _tipoDB = tipoDB;
        }


        public async Task<bool> addAsync(PelviTec.Common.Entidades.Credencial obj)
        {
            int resultado = 0;

            try
            {
                // One connection per call, disposed by the using block whether the insert succeeds
                // or throws.
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    // The QueryFactory is given a 30-second command timeout and the compiler
                    // selected for _tipoDB.
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Credencial");
                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Only these six properties are copied from obj into a new Credencial,
                            // so any other property keeps its default value. Password and Token
                            // are stored exactly as received, with no transformation here.
                            resultado = await query.InsertAsync(new Common.Entidades.Credencial
                            {
                                Email = obj.Email,
                                Password = obj.Password,
                                Token = obj.Token,
                                Nombre = obj.Nombre,
                                Rol = obj.Rol,
                                FechaExpiracion = obj.FechaExpiracion
                            }, transaccion);
                            // Committed immediately after the single insert; an exception skips
                            // this line and the transaction is disposed uncommitted.
                            transaccion.Commit();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the message and rethrows the original exception, so callers still receive
                // the failure.
                Log.Error(ex.Message, ex);
                throw;
            }

            // True when InsertAsync reports at least one inserted row.
            return resultado >= 1;
        }

        public async Task<bool> deleteAllAsync()
        {

            int resultado = 0;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Credencial");
                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // With no filter, this removes every credential. An empty table yields
                            // 0 and returns false.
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

        public async Task<bool> deleteAsync(PelviTec.Common.Entidades.Credencial obj)
        {

            int resultado = 0;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        // Rows are matched by Email alone; if no row has obj.Email, 0 rows are
                        // deleted and the method returns false.
                        var query = db.Query("Credencial")
                                      .Where("Email", obj.Email);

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

        public async Task<IEnumerable<PelviTec.Common.Entidades.Credencial>> getAllAsync()
        {

            IEnumerable<Common.Entidades.Credencial> obj;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Credencial");

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Loads every row mapped to Credencial; an empty table gives an empty
                            // sequence.
                            obj = await query.GetAsync<PelviTec.Common.Entidades.Credencial>(transaccion);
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

        public async Task<PelviTec.Common.Entidades.Credencial> getAsync(string id)
        {
            Common.Entidades.Credencial obj;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        // The id argument is compared against Email, not a separate key column.
                        var query = db.Query("Credencial")
                                      .Where("Email", id);

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Returns null when no credential has that Email.
                            obj = await query.FirstOrDefaultAsync<PelviTec.Common.Entidades.Credencial>(transaccion);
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

        public async Task<bool> updateTokenAsync(string Email, string Token)
        {

            int resultado = 0;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Credencial")
                                      .Where("Email", Email);

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // The anonymous object restricts the SET clause to Token, so Password,
                            // Nombre, Rol and FechaExpiracion are left untouched.
                            resultado = await query.UpdateAsync(new
                            {
                                Token = Token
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

            // False when no row has the given Email.
            return resultado >= 1;
        }

        public async Task<bool> updateAsync(PelviTec.Common.Entidades.Credencial obj)
        {

            int resultado = 0;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        // Located by obj.Email, which is also written back unchanged in the SET
                        // below.
                        var query = db.Query("Credencial")
                                      .Where("Email", obj.Email);

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Overwrites all six columns with obj's values, so a field left unset
                            // on obj replaces the stored value with the default. Use
                            // updateTokenAsync to change only the token.
                            resultado = await query.UpdateAsync(new Common.Entidades.Credencial
                            {
                                Email = obj.Email,
                                Password = obj.Password,
                                Token = obj.Token,
                                Nombre = obj.Nombre,
                                Rol = obj.Rol,
                                FechaExpiracion = obj.FechaExpiracion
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

            // True if at least one row with obj.Email was updated.
            return resultado >= 1;
        }
    }
}
