using PelviTec.Common.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Servicios.Persistencia.Base
{
    /// <summary>
    /// Servicios persistencia base asincrono
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IServicioBaseAsync<T>
    {
        /// <summary>
        /// Crear asincronicamente una entidad en el origen de datos
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        Task<Boolean> addAsync(T obj);

        /// <summary>
        /// Actualizar asincronicamente una entidad en el origen de datos
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        Task<Boolean> updateAsync(T obj);

        /// <summary>
        /// Eliminar asincronicamente una entidad en el origen de datos
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        Task<bool> deleteAsync(T obj);

        /// <summary>
        /// Eliminar asincronicamente los registros completos de la tabla
        /// </summary>
        /// <returns></returns>
        Task<bool> deleteAllAsync();

        /// <summary>
        /// Obtener asincronicamente una entidad en el origen de datos
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<T> getAsync(string id);

        /// <summary>
        /// Obtener asincronicamente todas las entidades en el origen de datos
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<T>> getAllAsync();

    }
}
