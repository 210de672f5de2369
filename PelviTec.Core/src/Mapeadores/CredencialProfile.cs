/*
 * Copies credentials between model and entity, one item or a sequence, by matching property names.
 * Each call builds its own AutoMapper configuration.
 */
using System.Collections.Generic;
using PelviTec.Common.Model;
using AutoMapper;
using PelviTec.Common.Entidades;

namespace PelviTec.Core.Mapeadores
{
    /// <summary>
    /// Mapeo entre CredencialModel y la entidad Credencial, por nombres iguales de propiedades
    /// </summary>
    public class CredencialProfile
    {
        /// <summary>
        /// CredencialModel.Apikey has no counterpart in Credencial, so it is not carried into the
        /// entity.
        /// </summary>
        public static Credencial MapeoModeloAEntidad(CredencialModel modelo)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<CredencialModel, Credencial>());
            return config.CreateMapper().Map<CredencialModel, Credencial>(modelo);
        }

        /// <summary>
        /// On the way back Apikey stays null; ConsultaManager fills it from the Apikey service
        /// after loading the credential.
        /// </summary>
        public static CredencialModel MapeoEntidadAModelo(Credencial entidad)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Credencial, CredencialModel>());
            return config.CreateMapper().Map<Credencial, CredencialModel>(entidad);
        }

        public static IEnumerable<CredencialModel> MapingIEnumerableEntidadAModelo(IEnumerable<Credencial> entidades)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Credencial, CredencialModel>());
            return config.CreateMapper().Map<IEnumerable<CredencialModel>>(entidades);
        }
    }
}
