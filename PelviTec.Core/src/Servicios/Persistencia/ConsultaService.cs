/*
 * Bridges the consultation model used by callers and the entity the repository stores. Each write
 * maps the incoming ConsultaModel to an entity through ConsultaProfile before handing it to the
 * repository, and each read maps the returned entity or list back to models. The constructor
 * settles which repository every later call goes through, so no other state is shared between the
 * methods.
 */
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Consultas;
using PelviTec.Common.Contractos.Servicios.Persistencia;
using PelviTec.Common.Enumeradores;
using PelviTec.Core.Mapeadores;
using PelviTec.Infraestructure.Persistencia.Repositorios.Consultas;
using PelviTec.Common.BaseDatos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelviTec.Common.Entidades;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;

namespace PelviTec.Core.Servicios.Persistencia
{
    public class ConsultaService : IConsultaService
    {
        private IConsultaRepositorio _consultaRepositorio;

        /// <summary>
        /// An injected repository takes precedence. Only when none is passed is a
        /// ConsultaRepositorio built from the connection string that GenerarCadenaConexion derives
        /// from configuracion and the database type parsed from configuracion.BD.TipoDB, so
        /// configuracion must be non-null in that case.
        /// </summary>
        public ConsultaService(Configuracion configuracion, IConsultaRepositorio consultaRepositorio = null)
        {
            _consultaRepositorio = consultaRepositorio ?? new ConsultaRepositorio(GenerarCadenaConexion.generar(configuracion), configuracion.BD.TipoDB.TipoDBParseStringToObject());
        }

        public async Task<bool> addAsync(ConsultaModel obj)
        {
            var isOk = true;
            // A null model is rejected before mapping, so the repository never receives a null
            // entity from this method.
            if (obj == null)
            {
                throw new ArgumentNullException("Los datos son requeridos");
            }

            var consulta = ConsultaProfile.MapeoModeloAEntidad(obj);

            // The result is exactly the repository's boolean; the initial true on isOk is always
            // overwritten.
            isOk = await _consultaRepositorio.addAsync(consulta);

            return isOk;
        }

        public async Task<bool> deleteAllAsync()
        {
            // Removes every stored consultation through the repository in one call, with no filter
            // or confirmation step.
            return await _consultaRepositorio.deleteAllAsync();
        }

        public async Task<bool> deleteAsync(ConsultaModel obj)
        {
            var consulta = ConsultaProfile.MapeoModeloAEntidad(obj);
            return await _consultaRepositorio.deleteAsync(consulta);
        }

        public async Task<IEnumerable<ConsultaModel>> getAllAsync()
        {
            var consultas = await _consultaRepositorio.getAllAsync();
            return ConsultaProfile.MapingIEnumerableEntidadAModelo(consultas);
        }

        public async Task<ConsultaModel> getAsync(string id)
        {
            var consulta = await _consultaRepositorio.getAsync(id);
            // Whatever the repository returns for the id, including a missing record, is passed
            // straight to the mapper.
            return ConsultaProfile.MapeoEntidadAModelo(consulta);
        }

        public async Task<ConsultaModel> getFirstAsync()
        {
            var consulta = await _consultaRepositorio.getFirstAsync();
            return ConsultaProfile.MapeoEntidadAModelo(consulta);
        }

        public async Task<bool> updateAsync(ConsultaModel obj)
        {
            // Unlike addAsync, a null model here raises a plain Exception with an empty message
            // rather than ArgumentNullException.
            if (obj == null)
            {
                throw new Exception("");
            }

            var consulta = ConsultaProfile.MapeoModeloAEntidad(obj);

            return await _consultaRepositorio.updateAsync(consulta);
        }

        public async Task updateTipoEstatusConsultaAsync(string idConsulta, TipoEstatusConsulta tipoEstatusConsulta)
        {
            // Only the status of the consultation with this id is changed, without loading or
            // mapping a model first.
            await _consultaRepositorio.updateTipoEstatusConsultaAsync(idConsulta, tipoEstatusConsulta);
        }
    }
}
