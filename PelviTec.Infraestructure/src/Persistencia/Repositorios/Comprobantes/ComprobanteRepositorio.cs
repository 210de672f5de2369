/*
 * Reads and writes invoice-metadata rows of the ComprobanteMetadata table through SqlKata, one
 * statement per public method. Each method opens its own DbConnection, built from the injected
 * connection's string and the database type. It builds a QueryFactory with a compiler chosen by
 * that same type, runs the statement inside a transaction and commits it. Exceptions are logged
 * through Serilog and swallowed, so callers see false or null instead of an exception. Dispose
 * sets the injected connection to null, and every method reads it, so all calls must come before
 * Dispose.
 */
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Comprobantes;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Parametros;

using PelviTec.Common.Utilerias;

using Serilog;

using SqlKata;
using SqlKata.Execution;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.Persistencia.Repositorios.Comprobantes
{
    /// <summary>
    /// Holds no query state between calls, so its methods can be called on their own and in any
    /// order, as long as Dispose has not run yet.
    /// </summary>
    public class ComprobanteRepositorio : IComprobanteRepositorio, IDisposable
    {
        /// <summary>
        /// Only its ConnectionString feeds the per-call connections. Each method closes it in its
        /// finally block, and Dispose disposes it and sets it to null, which is why the field is
        /// not readonly.
        /// </summary>
        private IDbConnection _dbConnection;
        /// <summary>
        /// The connection built by DBConexion.GetConnection and the SQL compiler given to
        /// QueryFactory both come from this one value.
        /// </summary>
        private readonly TipoDB _tipoDB;
        /// <summary>
        /// Stores both arguments as given, with no null checks; nothing is opened here, because
        /// each method makes its own connection.
        /// </summary>
        public ComprobanteRepositorio(IDbConnection dbConnection, TipoDB tipoDB)
        {
            _dbConnection = dbConnection;
            _tipoDB = tipoDB;

        }

        /// <summary>
        /// Inserts one row copied from obj, IdComprobanteMetadata and the storage paths included.
        /// Returns true when the insert reports at least one affected row; any exception raised by
        /// the database is logged and gives false.
        /// </summary>
        public async Task<bool> addAsync(ComprobanteMetadata obj)
        {
            // Stays 0 when anything throws, which becomes false at the return.
            int resultado = 0;
            try
            {
                // The connection is new for this call and only borrows the connection string, so
                // the injected connection object is never opened by this method.
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    // The compiler from KataCompilerFactory turns the fluent query into SQL for
                    // the engine named by _tipoDB, and the factory runs it on conexion.
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata");
                        // The connection has to be open before BeginTransaction is called on it.
                        await conexion.OpenAsync();
                        // If InsertAsync throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls it back.
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            // A fresh ComprobanteMetadata is filled property by property from obj,
                            // and SqlKata writes one column for each of its properties.
                            // InsertAsync returns the affected-row count, 1 for a single inserted
                            // row.
                            resultado = await query.InsertAsync(new ComprobanteMetadata
                            {
                                IdComprobanteMetadata = obj.IdComprobanteMetadata,
                                UUID = obj.UUID,
                                Version = obj.Version,
                                RFCEmisor = obj.RFCEmisor,
                                RazonSocialEmisor = obj.RazonSocialEmisor,
                                RFCReceptor = obj.RFCReceptor,
                                RazonSocialReceptor = obj.RazonSocialReceptor,
                                Estatus = obj.Estatus,
                                Serie = obj.Serie,
                                Folio = obj.Folio,
                                TipoComprobante = obj.TipoComprobante,
                                Total = obj.Total,
                                FechaEmision = obj.FechaEmision,
                                FechaCertificacion = obj.FechaCertificacion,
                                FechaCancelacion = obj.FechaCancelacion,
                                FechaCreacion = obj.FechaCreacion,
                                Metadata = obj.Metadata,
                                Movimiento = obj.Movimiento,
                                PathPDFAmazon = obj.PathPDFAmazon,
                                PathXMLAmazon = obj.PathXMLAmazon,
                                PathPDFAcuseAmazon = obj.PathPDFAcuseAmazon
                            }, transaction: transaccion);

                            // Runs only when InsertAsync returned without throwing; the count is
                            // already stored in resultado.
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                // The general Exception catch has to stay last, since the two narrower catches
                // above it would never be reached if it came first.
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only System.Data.SqlClient errors land here; exceptions from another provider
                // fall through to the general catch below.
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                // Closes the injected connection, not conexion, which its using block has already
                // disposed by this point.
                _dbConnection.Close();
            }
            // One inserted row gives true; a count of 0, or an exception before the assignment,
            // gives false.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes every row of the table, because the query has no Where clause. Returns true when
        /// one or more rows were removed, so an empty table gives false just as a failure does.
        /// </summary>
        public async Task<bool> deleteAllAsync()
        {
            int resultado = 0;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata");
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            // DeleteAsync returns the number of rows removed. For a table holding
                            // 5 rows, resultado becomes 5 and the method returns true.
                            resultado = await query.DeleteAsync(transaction: transaccion);

                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes the rows whose UUID equals obj.UUID; no other property of obj is read. Every row
        /// sharing that UUID is removed, and when none match the result is false.
        /// </summary>
        public async Task<bool> deleteAsync(ComprobanteMetadata obj)
        {
            int resultado = 0;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        // SqlKata compiles Where("UUID", value) to an equality test with a bound
                        // parameter, so the value is not pasted into the SQL text.
                        var query = db.Query("ComprobanteMetadata").Where("UUID", obj.UUID);
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            resultado = await query.DeleteAsync(transaction: transaccion);

                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Reads every row into ComprobanteMetadata objects, with no paging and no ORDER BY, so row
        /// order is whatever the database returns. A failed query leaves the result null, so
        /// callers that enumerate it must check for null.
        /// </summary>
        public async Task<IEnumerable<ComprobanteMetadata>> getAllAsync()
        {
            IEnumerable<ComprobanteMetadata> obj = null;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata");
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            obj = await query.GetAsync<ComprobanteMetadata>(transaction: transaccion);

                            // The transaction only brackets one SELECT, so committing it changes
                            // no data.
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return obj;
        }

        /// <summary>
        /// Returns one page of rows filtered by BusquedaUtil.busquedaSlow, sorted by FechaCreacion
        /// and cut by skip and take. For skip 20, take 10 and orderBy "ASC", it yields rows 21 to
        /// 30 in ascending creation order. A failure gives null.
        /// </summary>
        public async Task<IEnumerable<ComprobanteMetadata>> findWHereFullAsync(ParametrosBusquedaComprobante parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC")
        {
            // Stays null through to the return when any step throws.
            IEnumerable<ComprobanteMetadata> lista = null;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                       
                        var query = db.Query("ComprobanteMetadata");
                        // BusquedaUtil.busquedaSlow receives an empty ComprobanteMetadata and the
                        // search parameters, and it returns the query to use. The sorting and
                        // paging below are added after its clauses.
                        query = BusquedaUtil.busquedaSlow(query, new ComprobanteMetadata(), parametrosBusquedaSQL);
                        // Newest first unless orderBy is "ASC"; take 0 takes every row.
                        query = (orderBy == "ASC" ? query.OrderBy("FechaCreacion") : query.OrderByDesc("FechaCreacion")).Skip(skip).Take(take);
                        await conexion.OpenAsync();
                        using (DbTransaction transaction = conexion.BeginTransaction())
                        {
                            // The timeout argument sets the command timeout for this query only;
                            // the other methods pass none.
                            lista = await query.GetAsync<ComprobanteMetadata>(transaction: transaction, timeout: 10000000);
                            transaction.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            // Null here means the search failed, while a search that found nothing gives an empty
            // sequence.
            return lista;
        }

        /// <summary>
        /// Deletes every row whose FechaEmision falls on a day from
        /// parametrosBusquedaSQL.FechaDesde through FechaHasta, with both end days counted whole.
        /// Returns true when at least one row was removed.
        /// </summary>
        public async Task<bool> deleteWHereFullAsync(ParametrosBusquedaComprobante parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC")
        {
            int result = 0;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        // Date drops the time of day and the zero Add calls keep midnight, so the
                        // bounds are 00:00:00 of FechaDesde and 23:59:59 of FechaHasta. For
                        // example, a FechaDesde of 14:20 and a FechaHasta of 08:00 on the same day
                        // cover that whole day. BETWEEN includes both ends, yet a time past
                        // 23:59:59 with fractional seconds stays outside. When FechaDesde's day
                        // comes after FechaHasta's, no row matches.
                        var query = db.Query("ComprobanteMetadata").WhereBetween("FechaEmision",parametrosBusquedaSQL.FechaDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0), parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            // The affected-row count decides the result, so a range holding no
                            // rows gives false.
                            result = await query.DeleteAsync(transaction: transaccion);

                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return result >= 1;
        }
        /// <summary>
        /// Looks up a row by UUID and returns it, or null when no row matches or the query fails.
        /// If several rows share the UUID, FirstOrDefaultAsync returns one of them, and with no
        /// ORDER BY nothing fixes which one.
        /// </summary>
        public async Task<ComprobanteMetadata> getAsync(string id)
        {
            ComprobanteMetadata obj = null;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata").Where("UUID", id);
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            obj = await query.FirstOrDefaultAsync<ComprobanteMetadata>(transaction: transaccion);
                            transaccion.Commit();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return obj;
        }

        /// <summary>
        /// Reports whether any row has the given UUID. A failure is logged and also gives false, so
        /// false means either not found or not checked.
        /// </summary>
        public async Task<bool> getExistUUIDAsync(string id)
        {
            var isExiste = false;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata").Where("UUID", id);

                        // Only the UUID column is selected; the other properties of the mapped
                        // object keep their defaults, and only whether the object is null matters
                        // below.
                        query = query.Select("UUID");

                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            ComprobanteMetadata obj = await query.FirstOrDefaultAsync<ComprobanteMetadata>(transaction: transaccion);
                            transaccion.Commit();

                            // A mapped object exists only when a row came back, so non-null means
                            // the UUID is present.
                            if (obj != null) { isExiste = true; }
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return isExiste;
        }

        /// <summary>
        /// Overwrites the listed columns of the rows whose UUID equals obj.UUID. Returns true when
        /// the update reports at least one affected row; an unknown UUID gives false, and no row is
        /// inserted in that case.
        /// </summary>
        public async Task<bool> updateAsync(ComprobanteMetadata obj)
        {
            int resultado = 0;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        // The filter uses obj.UUID, and the same value is written back to UUID
                        // below, so the matched rows keep their key.
                        var query = db.Query("ComprobanteMetadata").Where("UUID", obj.UUID);
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            // The storage-path properties and IdComprobanteMetadata are not copied
                            // here, and an anonymous object leaves their columns as they are. The
                            // paths are set through the update*StorageAsync methods.
                            // Every row that matches the UUID is updated.
                            resultado = await query.UpdateAsync(new
                            {
                                UUID = obj.UUID,
                                Version = obj.Version,
                                RFCEmisor = obj.RFCEmisor,
                                RazonSocialEmisor = obj.RazonSocialEmisor,
                                RFCReceptor = obj.RFCReceptor,
                                RazonSocialReceptor = obj.RazonSocialReceptor,
                                Estatus = obj.Estatus,
                                Serie = obj.Serie,
                                Folio = obj.Folio,
                                TipoComprobante = obj.TipoComprobante,
                                Total = obj.Total,
                                FechaEmision = obj.FechaEmision,
                                FechaCertificacion = obj.FechaCertificacion,
                                FechaCancelacion = obj.FechaCancelacion,
                                FechaCreacion = obj.FechaCreacion,
                                Metadata = obj.Metadata,
                                Movimiento = obj.Movimiento
                            }, transaction: transaccion);
                            transaccion.Commit();

                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Sets the PDF storage path on the rows whose UUID equals uuid. Returns false when no row
        /// matches or the update fails.
        /// </summary>
        public async Task<bool> updatePDFStorageAsync(string uuid, string pathPdfStorage)
        {
            int resultado = 0;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata").Where("UUID", uuid);
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            // An anonymous object with a single property makes the UPDATE write
                            // only PathPDFStorage and leave every other column as it is.
                            resultado = await query.UpdateAsync(new
                            {
                                PathPDFStorage = pathPdfStorage
                            }, transaction: transaccion);
                            transaccion.Commit();

                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            // True once at least one row with that UUID was updated.
            return resultado >= 1;
        }

        /// <summary>
        /// Same steps as updatePDFStorageAsync: open a connection, run a one-column UPDATE filtered
        /// by UUID, then commit. Every row sharing the UUID gets the new acuse path, and false
        /// means none matched or the call failed.
        /// </summary>
        public async Task<bool> updatePDFAcuseStorageAsync(string uuid, string pathPDFAcuseStorage)
        {
            int resultado = 0;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata").Where("UUID", uuid);
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            // Only PathPDFAcuseStorage is written; the rest of the row is left as
                            // it is.
                            resultado = await query.UpdateAsync(new
                            {
                                PathPDFAcuseStorage = pathPDFAcuseStorage
                            }, transaction: transaccion);
                            transaccion.Commit();

                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Same one-column pattern, for the XML storage path. An unknown uuid changes nothing and
        /// returns false.
        /// </summary>
        public async Task<bool> updateXMLStorageAsync(string uuid, string pathXmlStorage)
        {
            int resultado = 0;
            try
            {
                using (DbConnection conexion = DBConexion.GetConnection(_tipoDB, _dbConnection.ConnectionString))
                {
                    using (QueryFactory db = new QueryFactory(conexion, KataCompilerFactory.selectDB(_tipoDB)))
                    {
                        var query = db.Query("ComprobanteMetadata").Where("UUID", uuid);
                        await conexion.OpenAsync();
                        using (DbTransaction transaccion = conexion.BeginTransaction())
                        {
                            // Only PathXMLStorage is written; the rest of the row is left as it is.
                            resultado = await query.UpdateAsync(new
                            {
                                PathXMLStorage = pathXmlStorage
                            }, transaction: transaccion);
                            transaccion.Commit();

                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "TimeoutException | {Mensaje}", ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Log.Error(ex, "SqlException | {Mensaje}", ex.Message);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception | {Mensaje}", ex.Message);
            }
            finally
            {
                _dbConnection.Close();
            }
            // Affected-row count of 1 or more gives true.
            return resultado >= 1;
        }

        /// <summary>
        /// Public entry of the dispose pattern: it releases the injected connection and suppresses
        /// finalization. The class declares no finalizer, so the suppress call matters only for a
        /// subclass that adds one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Work happens only in the disposing branch, so a call with false does nothing. The null
        /// check turns a second Dispose into a no-op, because the first one clears the field.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_dbConnection != null)
                {
                    _dbConnection.Dispose();
                    _dbConnection = null;
                    // The warning is logged every time the connection is actually disposed,
                    // whatever caused the disposal.
                    Log.Warning("Cerrando la conexión porque tarda mucho la operación para evitar que la base de datos no se bloquea");
                }
            }
        }
    }
}
