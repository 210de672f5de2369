using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Base;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;

using PelviTec.Common.Model.Parametros;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Comprobantes
{
    /// <summary>
    /// Contrato de operaciones de comprobante metadata
    /// </summary>
    public interface IComprobanteRepositorio: IRepositorioBaseAsync<ComprobanteMetadata>
    {

        /// <summary>
        /// Determinar si existe un registro de un UUID en particular
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<Boolean> getExistUUIDAsync(string id);


        /// <summary>
        /// Actualizar la ruta del xml guardada en la carpeta del usuario
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="pathXmlStorage"></param>
        /// <returns></returns>
        Task<Boolean> updateXMLStorageAsync(string uuid, string pathXmlStorage);

        /// <summary>
        /// Cambiar la ruta del archivo pdf guardada en la carpeta del usuario
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="pathPDFStorage"></param>
        /// <returns></returns>
        Task<Boolean> updatePDFStorageAsync(string uuid, string pathPDFStorage);

        /// <summary>
        /// Cambiar la ruta del archivo pdf del acuse guardada en la carpeta del usuario
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="pathPDFAcuseStorage"></param>
        /// <returns></returns>
        Task<Boolean> updatePDFAcuseStorageAsync(string uuid, string pathPDFAcuseStorage);

        /// <summary>
        /// Buscar los comprobantes por rangos de fecha
        /// </summary>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        Task<IEnumerable<ComprobanteMetadata>> findWHereFullAsync(ParametrosBusquedaComprobante parametrosBusquedaSQL,int skip, int take, string orderBy = "ASC");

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
