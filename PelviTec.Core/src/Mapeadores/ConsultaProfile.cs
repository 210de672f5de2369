/*
 * Copies Consulta data between model and entity, one item or a sequence, by matching property
 * names. A fresh AutoMapper configuration is built on every call.
 */
using System.Collections.Generic;
using PelviTec.Common.Model;
using AutoMapper;
using PelviTec.Common.Entidades;

namespace PelviTec.Core.Mapeadores
{
    /// <summary>
    /// Mapeo entre ConsultaModel y la entidad Consulta, por nombres iguales de propiedades
    /// </summary>
    public class ConsultaProfile
    {
        /// <summary>
        /// The status enum and the dates copy across like the other properties whenever the names
        /// and types line up.
        /// </summary>
        public static Consulta MapeoModeloAEntidad(ConsultaModel modelo)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<ConsultaModel, Consulta>());
            return config.CreateMapper().Map<ConsultaModel, Consulta>(modelo);
        }

        public static ConsultaModel MapeoEntidadAModelo(Consulta entidad)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Consulta, ConsultaModel>());
            return config.CreateMapper().Map<Consulta, ConsultaModel>(entidad);
        }

        /// <summary>
        /// Maps every entity in the sequence; by AutoMapper's default, a null input yields an empty
        /// collection.
        /// </summary>
        public static IEnumerable<ConsultaModel> MapingIEnumerableEntidadAModelo(IEnumerable<Consulta> entidades)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Consulta, ConsultaModel>());
            return config.CreateMapper().Map<IEnumerable<ConsultaModel>>(entidades);
        }
    }
}
