/*
 * Reads and writes rows of the Consultas table through SqlKata. Every public method follows the
 * same sequence: open a fresh connection from the stored connection string and database type,
 * build the query, run that one statement inside its own transaction, commit, and dispose
 * everything before returning. No connection or transaction is shared between calls, so the
 * methods are independent and callers need no particular order. Failures are logged and rethrown.
 * Write methods report success as at least one affected row, and reads return the fetched rows or
 * null.
 */
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Consultas;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using Serilog;
using SqlKata;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.Persistencia.Repositorios.Consultas
{
    public class ConsultaRepositorio : IConsultaRepositorio
    {
        /// <summary>
        /// Only its ConnectionString is read; each method builds and opens its own connection from
        /// it instead of using this instance.
        /// </summary>
        private readonly IDbConnection _dbConnection;
        /// <summary>
        /// Passed to both DBConexion.GetConnection and KataCompilerFactory.selectDB, so the
        /// connection and the SQL dialect follow the same database type.
        /// </summary>
        private readonly TipoDB _tipoDB;


        public ConsultaRepositorio(IDbConnection dbConnection, TipoDB tipoDB)
        {
            _dbConnection = dbConnection;
            _tipoDB = tipoDB;
        }

        public async Task<bool> addAsync(Consulta obj)
        {

            int resultado = 0;

            try
            {
                // A new connection per call; the using blocks dispose it, the query factory and
                // the transaction even when the insert throws.
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    // The 30 is the QueryFactory command timeout in seconds. The compiler comes
                    // from _tipoDB, so the generated SQL matches the connection's engine.
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Consultas");
                        // Opened after the query is built but before BeginTransaction, which needs
                        // an open connection.
                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Only these five properties are copied from obj into a new Consulta,
                            // so any other property of the new instance keeps its default value
                            // instead of the caller's.
                            resultado = await query.InsertAsync(new Consulta
                            {
                                IdConsulta = obj.IdConsulta,
                                FechaInicial = obj.FechaInicial,
                                FechaFinal = obj.FechaFinal,
                                Usuario = obj.Usuario,
                                FechaSolicitado = obj.FechaSolicitado
                            }, transaccion);

                            // Committed right after the single insert; if the insert throws, the
                            // transaction is disposed uncommitted and the catch below runs.
                            transaccion.Commit();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The message is logged and the same exception is rethrown with its stack trace,
                // so callers see the failure rather than a false result.
                Log.Error(ex.Message, ex);
                throw;
            }

            // InsertAsync returns the affected row count, so one inserted row gives true and zero
            // gives false.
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
                        var query = db.Query("Consultas");
                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // There is no Where clause, so every row in Consultas is deleted. On
                            // an already empty table the count is 0 and the method returns false
                            // rather than throwing.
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

        public async Task<bool> deleteAsync(Consulta obj)
        {

            int resultado = 0;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        // The match is on IdConsulta only; if no row has obj.IdConsulta, the
                        // delete affects 0 rows and the method returns false.
                        var query = db.Query("Consultas")
                                      .Where("IdConsulta", obj.IdConsulta);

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

        public async Task<IEnumerable<Consulta>> getAllAsync()
        {

            IEnumerable<Consulta> obj;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Consultas");

                        await conexion.OpenAsync();

                        // Reads are wrapped in a transaction and committed too, the same pattern
                        // the writes use.
                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Every row is mapped to Consulta; an empty table gives an empty
                            // sequence, not null.
                            obj = await query.GetAsync<Consulta>(transaccion);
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

        public async Task<Consulta> getFirstAsync()
        {
            Consulta obj;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        // Keeps rows whose TipoEstatusConsulta equals the string "3", sorted by
                        // FechaSolicitado ascending, so the earliest-requested matching row comes
                        // first.
                        var query = db.Query("Consultas")
                                      .Where("TipoEstatusConsulta", "3")
                                      .OrderBy("FechaSolicitado");

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // FirstOrDefaultAsync yields null when no row matches, and the method
                            // then returns null.
                            obj = await query.FirstOrDefaultAsync<Consulta>(transaccion);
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

        public async Task<Consulta> getAsync(string id)
        {
            Consulta obj;
            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Consultas")
                                      .Where("IdConsulta", id);

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // Null when no row has this IdConsulta.
                            obj = await query.FirstOrDefaultAsync<Consulta>(transaccion);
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

        public async Task<bool> updateAsync(Consulta obj)
        {

            int resultado = 0;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        // The row is located by obj.IdConsulta, and the same value is written back
                        // in the SET, so the key itself does not change.
                        var query = db.Query("Consultas")
                                      .Where("IdConsulta", obj.IdConsulta);

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // As in addAsync, only these five values come from obj; any other
                            // property of the new instance keeps its default.
                            resultado = await query.UpdateAsync(new Consulta
                            {
                                IdConsulta = obj.IdConsulta,
                                FechaInicial = obj.FechaInicial,
                                FechaFinal = obj.FechaFinal,
                                Usuario = obj.Usuario,
                                FechaSolicitado = obj.FechaSolicitado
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

            // A missing IdConsulta updates 0 rows and returns false.
            return resultado >= 1;
        }


        /// <summary>
        /// Unlike the other writers, this returns no result, so a missing IdConsulta updates
        /// nothing and the caller gets no sign of it.
        /// </summary>
        public async Task updateTipoEstatusConsultaAsync(string IdConsulta, TipoEstatusConsulta tipoEstatusConsulta)
        {
            int resultado = 0;

            try
            {
                using (var conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (var db = new SqlKata.Execution.QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB), 30))
                    {
                        var query = db.Query("Consultas")
                                      .Where("IdConsulta", IdConsulta);

                        await conexion.OpenAsync();

                        using (var transaccion = conexion.BeginTransaction())
                        {
                            // The anonymous object limits the SET clause to TipoEstatusConsulta,
                            // leaving the row's other columns as they were.
                            resultado = await query.UpdateAsync(new
                            {
                                TipoEstatusConsulta = tipoEstatusConsulta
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
        }
    }
}
