/*
 * Maps Logs entities to LogModel, one at a time or as a sequence, with a fresh AutoMapper
 * configuration on each call; no reverse mapping is defined.
 */
using System.Collections.Generic;
using PelviTec.Common.Model;
using AutoMapper;
using PelviTec.Common.Entidades;

namespace PelviTec.Core.Mapeadores
{
    /// <summary>
    /// Mapeo entre LogModel y la entidad Logs, por nombres iguales de propiedades
    /// </summary>
    public class LogProfile
    {
        public static LogModel MapeoEntidadAModelo(Logs entidad)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Logs, LogModel>());
            return config.CreateMapper().Map<Logs, LogModel>(entidad);
        }

        /// <summary>
        /// By AutoMapper's default, a null sequence gives an empty collection.
        /// </summary>
        public static IEnumerable<LogModel> MapingIEnumerableEntidadAModelo(IEnumerable<Logs> entidades)
        {
            var config = new MapperConfiguration(cfg => cfg.CreateMap<Logs, LogModel>());
            return config.CreateMapper().Map<IEnumerable<LogModel>>(entidades);
        }
    }
}
