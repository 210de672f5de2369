/*
 * Serves invoice metadata records by mapping between ComprobanteMetadataModel and the
 * ComprobanteMetadata entity through ComprobanteProfile and handing storage to the comprobante
 * repository. A second query repository is only cleared alongside it. Searches and counts load
 * every row from the repository and filter in memory, except the advanced search in getAllAsync
 * and countAsync, which the repository runs itself. Automatic search matches one term against
 * several fields with OR, while advanced search matches each given field with AND. Search results
 * are sorted newest first by FechaCreacion before being mapped back to models.
 */
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Comprobantes;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Consultas;
using PelviTec.Common.Contractos.Servicios.Persistencia.Base;
using PelviTec.Common.Entidades;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Core.Mapeadores;
using PelviTec.Infraestructure.Persistencia.Repositorios.Comprobantes;
using PelviTec.Infraestructure.Persistencia.Repositorios.Consultas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PelviTec.Core.Servicios.Persistencia.Comprobantes
{
    public class ComprobanteService : IComprobanteService
    {
        /// <summary>
        /// Either injected or built from the configuration; every record operation goes through it.
        /// </summary>
        private IComprobanteRepositorio _comprobanteRepositorio;
        /// <summary>
        /// Working list for the two search methods, reloaded from the repository and narrowed by
        /// the filters on each call; no other method reads it.
        /// </summary>
        private IEnumerable<ComprobanteMetadata> _comprobantes;
        /// <summary>
        /// Built from the same connection settings and used only by deleteAllAsync.
        /// </summary>
        private IConsultaRepositorio _consultaRepositorio; 
        

        /// <summary>
        /// The connection string and database type are derived from the configuration once per
        /// repository. Passing a repository replaces only the comprobante one.
        /// </summary>
        public ComprobanteService(Configuracion configuracion, IComprobanteRepositorio comprobanteRepositorio = null)
        {
            _comprobanteRepositorio = comprobanteRepositorio ?? new ComprobanteRepositorio(Common.BaseDatos.GenerarCadenaConexion.generar(configuracion), Common.Enumeradores.TipoDBParse.TipoDBParseStringToObject(configuracion.BD.TipoDB));
            _consultaRepositorio  = new ConsultaRepositorio(Common.BaseDatos.GenerarCadenaConexion.generar(configuracion), Common.Enumeradores.TipoDBParse.TipoDBParseStringToObject(configuracion.BD.TipoDB));
        }

        public async Task<bool> addAsync(ComprobanteMetadataModel obj)
        {
            var isOk = true;

            // A null model throws ArgumentNullException before any mapping.
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj), "Los datos son requeridos");
            }

            var metadata = ComprobanteProfile.MapeoModeloAEntidad(obj);

            // Returns whatever the repository reports; the initial true is always overwritten.
            isOk = await this._comprobanteRepositorio.addAsync(metadata);

            return (isOk);
        }

        /// <summary>
        /// Clears the query repository first and then the invoice records. Only the second result
        /// is returned, and an exception from the first stops the call before any invoice is
        /// deleted.
        /// </summary>
        public async Task<bool> deleteAllAsync()
        {
            await _consultaRepositorio.deleteAllAsync();

            return (await this._comprobanteRepositorio.deleteAllAsync());
        }

        public async Task<bool> deleteAsync(ComprobanteMetadataModel obj)
        {
            var comprobante = ComprobanteProfile.MapeoModeloAEntidad(obj);

            return (await _comprobanteRepositorio.deleteAsync(comprobante));
        }

        public async Task<IEnumerable<ComprobanteMetadataModel>> getAllAsync()
        {
            var comprobantes = await _comprobanteRepositorio.getAllAsync();

            // Rows come back in repository order with no sort, unlike the search overload below.
            return ComprobanteProfile.MapingIEnumerableEntidadAModelo(comprobantes);
        }

        /// <summary>
        /// Not async: the repository task is returned as is.
        /// </summary>
        public Task<bool> getExistUUIDAsync (string uuid)
        {
            return _comprobanteRepositorio.getExistUUIDAsync(uuid);
        }

        /// <summary>
        /// desde is the number of rows to skip and hasta the number to take, e.g. desde 20 and
        /// hasta 10 return rows 21 to 30 of the newest-first list. When both search modes are set,
        /// automatic search wins because it is checked first.
        /// </summary>
        public async Task<IEnumerable<ComprobanteMetadataModel>> getAllAsync(ParametrosBusquedaComprobante parametrosBusqueda, int desde=0, int hasta=0, string orderBy = null)
        {
            // Starts empty so that a null list from the filters maps to an empty result.
            IEnumerable<ComprobanteMetadata> comprobantes = new List<ComprobanteMetadata>();
            // Loads every row even when advanced search replaces the list below.
            _comprobantes = await _comprobanteRepositorio.getAllAsync(); ;

            if (parametrosBusqueda != null)
            {
                if (parametrosBusqueda.BusquedaAutomatica != null)
                {
                    // Automatic search keeps a row if any of seven fields contains the term,
                    // ignoring case by upper-casing both sides. Estatus is compared as stored
                    // against the upper-cased term.
                    _comprobantes = _comprobantes.Where(x => (parametrosBusqueda.BusquedaAutomatica == null ? x.UUID.Contains("") : x.UUID.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RFCEmisor.Contains("") : x.RFCEmisor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RFCReceptor.Contains("") : x.RFCReceptor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.Movimiento.Contains("") : x.Movimiento.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.Estatus.Contains("") : x.Estatus.Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper())));
                }
                else if (parametrosBusqueda.BusquedaAvanzada == true)
                {
                    // The repository already skips desde rows and takes hasta, newest first
                    // unless orderBy is "ASC", so the page is not skipped again below.
                    _comprobantes = await _comprobanteRepositorio.findWHereFullAsync(parametrosBusqueda, desde, hasta, orderBy);
                    desde = 0;
                }
            }

            // hasta 0, the default, takes every row, as the repository does.
            if (_comprobantes != null)
                comprobantes = _comprobantes.OrderByDescending(x => x.FechaCreacion).Skip(desde).Take(hasta == 0 ? int.MaxValue : hasta).ToArray(); 

            // Whatever orderBy was given, rows leave this method newest first, because the
            // in-memory sort above runs on every path.
            return ComprobanteProfile.MapingIEnumerableEntidadAModelo(comprobantes);
        }

        /// <summary>
        /// Same search as getAllAsync without paging, except that advanced search runs in memory
        /// over every row instead of in the repository.
        /// </summary>
        public async Task<IEnumerable<ComprobanteMetadataModel>> getAllSinLimiteAsync(ParametrosBusquedaComprobante parametrosBusqueda, string orderBy = null)
        {
            IEnumerable<ComprobanteMetadata> comprobantes = new List<ComprobanteMetadata>();
            // The full table is the starting list in every mode.
            _comprobantes = await _comprobanteRepositorio.getAllAsync(); ;

            if (parametrosBusqueda != null)
            {
                if (parametrosBusqueda.BusquedaAutomatica != null)
                {
                    // Same seven-field OR match as in getAllAsync.
                    _comprobantes = _comprobantes.Where(x => (parametrosBusqueda.BusquedaAutomatica == null ? x.UUID.Contains("") : x.UUID.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RFCEmisor.Contains("") : x.RFCEmisor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RFCReceptor.Contains("") : x.RFCReceptor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.Movimiento.Contains("") : x.Movimiento.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                                                ||
                                                                (parametrosBusqueda.BusquedaAutomatica == null ? x.Estatus.Contains("") : x.Estatus.Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper())));
                }
                else if (parametrosBusqueda.BusquedaAvanzada == true)
                {
                    // Advanced criteria are combined with AND. A null criterion matches every row.
                    _comprobantes = _comprobantes.Where(x => ((parametrosBusqueda.UUID == null ? x.UUID.Contains("") : x.UUID.ToUpper().Contains(parametrosBusqueda.UUID.ToUpper())) &&
                                                              (parametrosBusqueda.RFCEmisor == null ? x.RFCEmisor.Contains("") : x.RFCEmisor.ToUpper().Contains(parametrosBusqueda.RFCEmisor.ToUpper())) &&
                                                              (parametrosBusqueda.RazonSocialEmisor == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.ToUpper().Contains(parametrosBusqueda.RazonSocialEmisor.ToUpper())) &&
                                                              (parametrosBusqueda.RFCReceptor == null ? x.RFCReceptor.Contains("") : x.RFCReceptor.ToUpper().Contains(parametrosBusqueda.RFCReceptor.ToUpper())) &&
                                                              (parametrosBusqueda.RazonSocialReceptor == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.ToUpper().Contains(parametrosBusqueda.RazonSocialReceptor.ToUpper())) &&
                                                              (parametrosBusqueda.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.ToUpper().Contains(parametrosBusqueda.Movimiento.ToUpper())) &&
                                                              (parametrosBusqueda.TipoComprobante == null ? x.TipoComprobante.Contains("") : x.TipoComprobante.ToUpper().Contains(parametrosBusqueda.TipoComprobante.ToUpper())) &&
                                                              (parametrosBusqueda.Serie == null ? x.Serie.Contains("") : x.Serie.ToUpper().Contains(parametrosBusqueda.Serie.ToUpper())) &&
                                                              (parametrosBusqueda.Version == null ? x.Version.Contains("") : x.Version.ToUpper().Contains(parametrosBusqueda.Version.ToUpper())) &&
                                                              (parametrosBusqueda.Estatus == null ? x.Estatus.Contains("") : x.Estatus.Contains(parametrosBusqueda.Estatus.ToUpper()))
                                                              ));
                }
            }

            // With a null parameter, or with neither mode set, every row is returned newest first.
            if (_comprobantes != null)
                comprobantes = _comprobantes.OrderByDescending(x => x.FechaCreacion).ToArray();

            return ComprobanteProfile.MapingIEnumerableEntidadAModelo(comprobantes);
        }

        public async Task<ComprobanteMetadataModel> getAsync(string id)
        {
            var comprobante = await _comprobanteRepositorio.getAsync(id);

            return ComprobanteProfile.MapeoEntidadAModelo(comprobante);
        }

        public async Task<bool> updateAsync(ComprobanteMetadataModel obj)
        {
            if (obj == null)
            {
                // A null model throws a plain Exception with an empty message, not
                // ArgumentNullException as in addAsync.
                throw new Exception("");
            }

            var comprobante = ComprobanteProfile.MapeoModeloAEntidad(obj);

            return (await this._comprobanteRepositorio.updateAsync(comprobante));
        }
        

        /// <summary>
        /// Returns how many rows the matching search would yield before paging. Advanced search is
        /// checked first here, whereas the search methods check automatic search first, so a
        /// parameter with both set is counted by the advanced criteria.
        /// </summary>
        public async Task<int> countAsync(ParametrosBusquedaComprobante parametrosBusqueda = null, string orderBy = null)
        {
            int count = 0;
            // The full list is loaded in every case; its count is the answer when no search
            // applies.
            var lista = await _comprobanteRepositorio.getAllAsync();
            count = lista.Count();

            
            if (parametrosBusqueda != null && parametrosBusqueda.BusquedaAvanzada)
            {
                // A take of 1000000000 asks the repository for every matching row, so the count
                // covers them all.
                lista = await _comprobanteRepositorio.findWHereFullAsync(parametrosBusqueda, 0, 1000000000,  orderBy);
                count = lista.Count();
            }
            else if (parametrosBusqueda?.BusquedaAutomatica != null)
            {
                // Same seven-field OR match as the search methods, so this count agrees with the
                // rows automatic search returns.
                lista = lista.Where(x => (parametrosBusqueda.BusquedaAutomatica == null ? x.UUID.Contains("") : x.UUID.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                            ||
                                            (parametrosBusqueda.BusquedaAutomatica == null ? x.RFCEmisor.Contains("") : x.RFCEmisor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                            ||
                                            (parametrosBusqueda.BusquedaAutomatica == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                            ||
                                            (parametrosBusqueda.BusquedaAutomatica == null ? x.RFCReceptor.Contains("") : x.RFCReceptor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                            ||
                                            (parametrosBusqueda.BusquedaAutomatica == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                            ||
                                            (parametrosBusqueda.BusquedaAutomatica == null ? x.Movimiento.Contains("") : x.Movimiento.ToUpper().Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper()))
                                            ||
                                            (parametrosBusqueda.BusquedaAutomatica == null ? x.Estatus.Contains("") : x.Estatus.Contains(parametrosBusqueda.BusquedaAutomatica.ToUpper())));
                count = lista.Count();
            }
            else
            {
                // Neither mode is set, so the answer is the total of all rows.
                lista = lista.ToList();
                count = lista.Count();
            }

            return count;
        }

        /// <summary>
        /// Counts rows whose creation date falls between FechaDesde and FechaHasta, comparing dates
        /// only, with both ends included. Other criteria are ignored. A null parameter counts
        /// every row.
        /// </summary>
        public async Task<int> countAsyncRapido(ParametrosBusquedaComprobante parametrosBusqueda = null, string orderBy = null)
        {
            int count = 0;
            var lista = await _comprobanteRepositorio.getAllAsync();

            // Dates are compared without time of day, so a row created late on the FechaHasta day
            // is still counted. The filter runs in memory after every row is loaded.
            var filteredResult = lista.Where(r => parametrosBusqueda == null || r.FechaCreacion.Date >= parametrosBusqueda.FechaDesde.Date && r.FechaCreacion.Date <= parametrosBusqueda.FechaHasta.Date);


            count = filteredResult.Count();

            return count;
        }

        /// <summary>
        /// This and the next two update methods pass the UUID and the new storage path straight to
        /// the repository and return its result.
        /// </summary>
        public async Task<bool> updateXMLStorageAsync(string uuid, string pathXmlStorage)
        {
            return await _comprobanteRepositorio.updateXMLStorageAsync(uuid, pathXmlStorage);
        }

        public async Task<bool> updatePDFStorageAsync(string uuid, string pathPDFStorage)
        {
            return await _comprobanteRepositorio.updatePDFStorageAsync(uuid, pathPDFStorage);
        }

        public async Task<bool> updatePDFAcuseStorageAsync(string uuid, string pathPDFAcuseStorage)
        {
            return await _comprobanteRepositorio.updatePDFAcuseStorageAsync(uuid, pathPDFAcuseStorage);
        }

        /// <summary>
        /// Passes the criteria, skip, take and orderBy unchanged to the repository; orderBy is
        /// "ASC" when omitted.
        /// </summary>
        public async Task<bool> deleteWHereFullAsync(ParametrosBusquedaComprobante parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC")
        {            
            return await _comprobanteRepositorio.deleteWHereFullAsync(parametrosBusquedaSQL, skip, take, orderBy);            
        }
    }
}
