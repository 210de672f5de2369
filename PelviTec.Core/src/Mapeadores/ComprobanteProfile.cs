/*
 * Copies voucher metadata between model and entity, in both directions and for whole sequences, by
 * matching property names. Each method builds a new AutoMapper configuration and mapper on every
 * call, so no mapper is shared between calls.
 */
using System.Collections.Generic;
using PelviTec.Common.Model;
using AutoMapper;
using PelviTec.Common.Entidades;

namespace PelviTec.Core.Mapeadores
{
    /// <summary>
    /// Mapeo entre ComprobanteMetadataModel y la entidad ComprobanteMetadata, por nombres iguales de propiedades
    /// </summary>
    public class ComprobanteProfile
    {
        /// <summary>
        /// Destination members with no same-named source member keep their default values.
        /// </summary>
        public static ComprobanteMetadata MapeoModeloAEntidad(ComprobanteMetadataModel modelo)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<ComprobanteMetadataModel, ComprobanteMetadata>());
            return config.CreateMapper().Map<ComprobanteMetadataModel, ComprobanteMetadata>(modelo);
        }

        public static ComprobanteMetadataModel MapeoEntidadAModelo(ComprobanteMetadata entidad)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<ComprobanteMetadata, ComprobanteMetadataModel>());
            return config.CreateMapper().Map<ComprobanteMetadata, ComprobanteMetadataModel>(entidad);
        }

        /// <summary>
        /// Maps the whole sequence with one mapper; by AutoMapper's default, a null source gives an
        /// empty collection.
        /// </summary>
        public static IEnumerable<ComprobanteMetadataModel> MapingIEnumerableEntidadAModelo(IEnumerable<ComprobanteMetadata> entidades)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<ComprobanteMetadata, ComprobanteMetadataModel>());
            return config.CreateMapper().Map<IEnumerable<ComprobanteMetadataModel>>(entidades);
        }
    }
}
