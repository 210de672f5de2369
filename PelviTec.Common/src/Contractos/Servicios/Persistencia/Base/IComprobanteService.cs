using PelviTec.Common.Model;
using PelviTec.Common.Model.Parametros;

using System;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Servicios.Persistencia.Base
{
    /// <summary>
    /// Operaciones de comprobante
    /// </summary>
    public interface IComprobanteService : IServicioBaseAsync<ComprobanteMetadataModel>
    {

        /// <summary>
        /// Determinar si existe un registro de un UUID en particular
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        Task<Boolean> getExistUUIDAsync(string uuid);


        /// <summary>
        /// Actualizar la ruta del xml guardada en la carpeta del usuario
        /// </summary>
        /// <param name="pathXmlStorage"></param>
        /// <returns></returns>
        Task<Boolean> updateXMLStorageAsync(String uuid, string pathXmlStorage);

        /// <summary>
        /// Cambiar la ruta del archivo pdf guardada en la carpeta del usuario
        /// </summary>
        /// <param name="pathPDFStorage"></param>
        /// <returns></returns>
        Task<Boolean> updatePDFStorageAsync(String uuid, string pathPDFStorage);

        /// <summary>
        /// Cambiar la ruta del archivo pdf del acuse guardada en la carpeta del usuario
        /// </summary>
        /// <param name="pathPDFAcuseStorage"></param>
        /// <returns></returns>
        Task<Boolean> updatePDFAcuseStorageAsync(String uuid,  string pathPDFAcuseStorage);

        /// <summary>
        /// Eliminar los comprobantes por AND
        /// </summary>
        /// <param name="parametrosBusquedaSQL"></param>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        Task<bool> deleteWHereFullAsync(ParametrosBusquedaComprobante parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC");
    }
}
