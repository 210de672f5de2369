/*
 * Log entries reach callers through a repository that is either injected or built from the
 * configuration's connection string and database type, and every query maps the loaded entities to
 * models with LogProfile. The two filtered list methods and countAsync apply the same three
 * filters on Level, RenderedMessage and Timestamp. A change to one filter must be repeated in all
 * three, or the counts will stop matching the pages.
 */
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Logs;
using PelviTec.Common.Contractos.Servicios.Persistencia;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Core.Mapeadores;
using PelviTec.Infraestructure.Persistencia.Repositorios.Logs;
using PelviTec.Common.BaseDatos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PelviTec.Core.Servicios.Persistencia.Log
{
    /// <summary>
    /// Filters, pages and counts log entries in memory after loading every row from the repository.
    /// </summary>
    public class LogService : ILogService
    {
        #region Atributos
        private ILogRepositorio _logRepositorio;
        /// <summary>
        /// This field is shared between calls on the same instance, so concurrent queries on one
        /// instance would overwrite each other.
        /// </summary>
        private IEnumerable<Logs> _logs;
        #endregion


        public LogService(Configuracion configuracion, ILogRepositorio logRepositorio = null)
        {
            // Building the default repository reads configuracion.BD.TipoDB, so a null
            // configuration fails here unless a repository is supplied.
            _logRepositorio = logRepositorio ?? new LogRepositorio(GenerarCadenaConexion.generar(configuracion), configuracion.BD.TipoDB.TipoDBParseStringToObject());
        }

        public async Task<bool> deleteAllAsync()
        {
            return await _logRepositorio.deleteAllAsync();
        }

        public async Task<LogModel> getAsync(string id)
        {
            // The repository's synchronous get is used, so the lookup finishes before the returned
            // task is created.
            var log = _logRepositorio.get(id);
            return LogProfile.MapeoEntidadAModelo(log);
        }

        public async Task<IEnumerable<LogModel>> getAllAsync()
        {
            var logs = await _logRepositorio.getAllAsync();
            return LogProfile.MapingIEnumerableEntidadAModelo(logs);
        }

        /// <summary>
        /// The default hasta of zero returns no rows; hasta is a page size, not an end index. For
        /// example, desde 20 and hasta 10 returns entries 21 to 30, newest first.
        /// </summary>
        public async Task<IEnumerable<LogModel>> getAllAsync(ParametrosBusquedaLog parametrosBusquedaLog, int desde = 0, int hasta = 0, string orderBy = null)
        {
            IEnumerable<Logs> logs = new List<Logs>();
            // Every row is loaded on each call, and filtering, sorting and paging then run in
            // memory on this instance field.
            _logs = await _logRepositorio.getAllAsync();
            if (parametrosBusquedaLog != null && parametrosBusquedaLog.TipoEvento == "Todos")
            {
                parametrosBusquedaLog.TipoEvento = "";
            }
            if (parametrosBusquedaLog != null)
            {
                // Level and RFC matching are case-insensitive substring checks. Fecha is a
                // case-sensitive substring match on the stored timestamp text, and a null Level,
                // RenderedMessage or Timestamp throws.
                _logs = _logs.Where(x => (parametrosBusquedaLog.TipoEvento == null ? x.Level.Contains("") : x.Level.ToUpper().Contains(parametrosBusquedaLog.TipoEvento.ToUpper()))
                 && (parametrosBusquedaLog.RFC == null ? x.RenderedMessage.Contains("") : x.RenderedMessage.ToUpper().Contains(parametrosBusquedaLog.RFC.ToUpper()))
                 && (parametrosBusquedaLog.Fecha == null ? x.Timestamp.Contains("") : x.Timestamp.Contains(parametrosBusquedaLog.Fecha)));
            }
            // Sorting compares the Timestamp text as strings, not as dates, before Skip(desde) and
            // Take(hasta) cut out the page, and ToArray runs the query once here.
            if (_logs != null)
                logs = _logs.OrderByDescending(x => x.Timestamp).Skip(desde).Take(hasta).ToArray();
            return LogProfile.MapingIEnumerableEntidadAModelo(logs);
        }



        /// <summary>
        /// Same filtering as getAllAsync, but the large default hasta effectively returns every
        /// match.
        /// </summary>
        public async Task<IEnumerable<LogModel>> getAllSinLimiteAsync(ParametrosBusquedaLog parametrosBusquedaLog, int desde = 0, int hasta = 1000000000, string orderBy = null)
        {
            IEnumerable<Logs> logs = new List<Logs>();
            // This writes the same _logs field that getAllAsync uses.
            _logs = await _logRepositorio.getAllAsync();
            if (parametrosBusquedaLog != null && parametrosBusquedaLog.TipoEvento == "Todos")
            {
                parametrosBusquedaLog.TipoEvento = "";
            }
            if (parametrosBusquedaLog != null)
            {
                _logs = _logs.Where(x => (parametrosBusquedaLog.TipoEvento == null ? x.Level.Contains("") : x.Level.ToUpper().Contains(parametrosBusquedaLog.TipoEvento.ToUpper()))
                 && (parametrosBusquedaLog.RFC == null ? x.RenderedMessage.Contains("") : x.RenderedMessage.ToUpper().Contains(parametrosBusquedaLog.RFC.ToUpper()))
                 && (parametrosBusquedaLog.Fecha == null ? x.Timestamp.Contains("") : x.Timestamp.Contains(parametrosBusquedaLog.Fecha)));
            }
            // With the default desde of 0 and hasta of 1000000000, Take returns every filtered
            // entry, still sorted newest first by timestamp text.
            if (_logs != null)
                logs = _logs.OrderByDescending(x => x.Timestamp).Skip(desde).Take(hasta).ToArray();
            return LogProfile.MapingIEnumerableEntidadAModelo(logs);
        }

        /// <summary>
        /// Counts matches for the same three filters without sorting or paging, so it gives the
        /// total from which the pages of getAllAsync are cut.
        /// </summary>
        public async Task<int> countAsync(ParametrosBusquedaLog parametrosBusquedaLog = null, string orderBy = null)
        {
            var count = 0;
            var lista = await _logRepositorio.getAllAsync();
            if (parametrosBusquedaLog != null && parametrosBusquedaLog.TipoEvento == "Todos")
            {
                parametrosBusquedaLog.TipoEvento = "";
            }
            if (parametrosBusquedaLog != null)
            {
                lista = lista.Where(x => (parametrosBusquedaLog.TipoEvento == null ? x.Level.Contains("") : x.Level.ToUpper().Contains(parametrosBusquedaLog.TipoEvento.ToUpper()))
                       && (parametrosBusquedaLog.RFC == null ? x.RenderedMessage.Contains("") : x.RenderedMessage.ToUpper().Contains(parametrosBusquedaLog.RFC.ToUpper()))
                       && (parametrosBusquedaLog.Fecha == null ? x.Timestamp.Contains("") : x.Timestamp.Contains(parametrosBusquedaLog.Fecha)));

                // Count enumerates the deferred Where here, so a null Level, RenderedMessage or
                // Timestamp throws at this point.
                count = lista.Count();
            }
            else
            {
                // Without filters every loaded row is counted.
                lista = lista.ToList();
                count = lista.Count();
            }

            return count;
        }
    }
}
