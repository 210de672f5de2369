/*
 * Converts API key data between the model type and the entity type, either one object at a time or
 * as a whole sequence of entities. Each method builds its own one-way AutoMapper configuration, so
 * calls share no mapping state and can run in any order.
 */
using System.Collections.Generic;
using PelviTec.Common.Model;
using AutoMapper;
using PelviTec.Common.Entidades;

namespace PelviTec.Core.Mapeadores
{
    public class ApikeyProfile
    {
        public static Apikey MapeoModeloAEntidad(ApikeyModel apikeyModel)
        {
            Apikey mc = new Apikey();
            try
            {
                // Properties are matched by AutoMapper's name conventions. The catch block
                // rethrows any mapping error unchanged.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ApikeyModel, Apikey>());
                var mapper = config.CreateMapper();
                mc = mapper.Map<ApikeyModel, Apikey>(apikeyModel);
            }
            catch
            {
                throw;
            }
            return mc;
        }

        public static ApikeyModel MapeoEntidadAModelo(Apikey apikey)
        {
            ApikeyModel mc = new ApikeyModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Apikey, ApikeyModel>());
                var mapper = config.CreateMapper();
                mc = mapper.Map<Apikey, ApikeyModel>(apikey);
            }
            catch
            {
                throw;
            }
            return mc;
        }


        public static IEnumerable<ApikeyModel> MapingIEnumerableEntidadAModelo(IEnumerable<Apikey> apikeys)
        {
            IEnumerable<ApikeyModel> mce = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Apikey, ApikeyModel>());
                var mapper = config.CreateMapper();
                // The sequence is mapped element by element through the Apikey to ApikeyModel map
                // registered just above.
                mce = mapper.Map<IEnumerable<ApikeyModel>>(apikeys);
            }
            catch
            {
                throw;
            }
            return mce;
        }

    
    }
}
