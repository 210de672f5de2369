/*
 * Keeps companies in the Empresa table, using the RFC column to find a company for lookup, update
 * and delete. Every method opens its own connection through DBConexion from the TipoDB and the
 * injected connection string. It pairs that connection with the matching compiler from
 * KataCompilerFactory and wraps its single statement in a committed transaction. Changes report
 * true when at least one row was affected. Errors are logged and rethrown.
 */
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Empresa;
using PelviTec.Common.Enumeradores;
using Serilog;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.Persistencia.Repositorios.Empresa
{
    public class EmpresaRepositorio : IEmpresaRepositorio
    {
        /// <summary>
        /// Serves only as the source of ConnectionString; every call opens a separate connection
        /// from it.
        /// </summary>
        private readonly IDbConnection _dbConnection;
        private readonly TipoDB _tipoDB;

        public EmpresaRepositorio(IDbConnection dbConnection, TipoDB tipoDB)
        {
            _dbConnection = dbConnection;
            _tipoDB = tipoDB;
        }

        public async Task<bool> addAsync(PelviTec.Common.Entidades.Empresa obj)
        {
            var resultado = 0;
            try
            {
                // Disposal of the connection, factory and transaction happens at the end of each
                // using block, whether the statement succeeds or throws.
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Empresa");
                        // The connection must be open before BeginTransaction can start a
                        // transaction on it.
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Only RFC and RazonSocial are copied, so other values on obj do not
                            // reach the insert.
                            resultado = await query.InsertAsync(new PelviTec.Common.Entidades.Empresa
                            {
                                RFC = obj.RFC,
                                RazonSocial = obj.RazonSocial
                            }, transaccion);
                            // Without this call, disposing the transaction undoes the insert.
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                // Rethrowing keeps the original exception and stack for the caller after the log
                // entry is written.
                throw;
            }
            // One inserted row gives a count of 1 and so true; 0 gives false.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes every Empresa row, as the query has no filter; on an empty table the result is
        /// false.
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
                        var query = db.Query("Empresa");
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

        public async Task<bool> deleteAsync(PelviTec.Common.Entidades.Empresa obj)
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        // Only obj.RFC is used to select rows; every row sharing that RFC is
                        // deleted.
                        var query = db.Query("Empresa").Where("RFC", obj.RFC);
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

        public async Task<IEnumerable<PelviTec.Common.Entidades.Empresa>> getAllAsync()
        {
            IEnumerable<PelviTec.Common.Entidades.Empresa> obj;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Empresa");
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            obj = await query.GetAsync<PelviTec.Common.Entidades.Empresa>(transaccion);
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
        /// The id parameter is compared with the RFC column.
        /// </summary>
        public async Task<PelviTec.Common.Entidades.Empresa> getAsync(string id)
        {
            PelviTec.Common.Entidades.Empresa obj;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Empresa").Where("RFC", id);
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // FirstOrDefaultAsync yields null when no row has the RFC, and the
                            // first row the database returns when several do.
                            obj = await query.FirstOrDefaultAsync<PelviTec.Common.Entidades.Empresa>(transaccion);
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
        /// Finds rows by obj.RFC and writes RFC back with the same value, so this method changes
        /// only RazonSocial and cannot change a company's RFC.
        /// </summary>
        public async Task<bool> updateAsync(PelviTec.Common.Entidades.Empresa obj)
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("Empresa").Where("RFC", obj.RFC);
                        await conexion.OpenAsync();
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // The properties of this new object become the SET columns, with only
                            // RFC and RazonSocial filled from obj.
                            resultado = await query.UpdateAsync(new PelviTec.Common.Entidades.Empresa
                            {
                                RFC = obj.RFC,
                                RazonSocial = obj.RazonSocial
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
            // An RFC that matches no row updates 0 rows, so the result is false.
            return resultado >= 1;
        }
    }
}
