/*
 * Copies companies between model and entity, one item or a sequence, by matching RFC and
 * RazonSocial names. Every call builds a fresh AutoMapper configuration.
 */
using System.Collections.Generic;
using PelviTec.Common.Model;
using AutoMapper;
using PelviTec.Common.Entidades;

namespace PelviTec.Core.Mapeadores
{
    /// <summary>
    /// Mapeo entre EmpresaModel y la entidad Empresa, por nombres iguales de propiedades
    /// </summary>
    public class EmpresaProfile
    {
        /// <summary>
        /// Model members without a same-named entity property are not copied.
        /// </summary>
        public static Empresa MapeoModeloAEntidad(EmpresaModel modelo)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<EmpresaModel, Empresa>());
            return config.CreateMapper().Map<EmpresaModel, Empresa>(modelo);
        }

        public static EmpresaModel MapeoEntidadAModelo(Empresa entidad)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Empresa, EmpresaModel>());
            return config.CreateMapper().Map<Empresa, EmpresaModel>(entidad);
        }

        /// <summary>
        /// Maps every company; by AutoMapper's default, a null sequence gives an empty collection.
        /// </summary>
        public static IEnumerable<EmpresaModel> MapingIEnumerableEntidadAModelo(IEnumerable<Empresa> entidades)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Empresa, EmpresaModel>());
            return config.CreateMapper().Map<IEnumerable<EmpresaModel>>(entidades);
        }
    }
}
