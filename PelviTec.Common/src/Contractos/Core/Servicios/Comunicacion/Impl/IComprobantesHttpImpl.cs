using PelviTec.Common.Model;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Core.Servicios.Comunicacion.Impl
{
    /// <summary>
    /// Comprobantes de forma asincrona
    /// </summary>
    public interface IComprobantesHttpImpl
    {
        #region GETTER 
        /// <summary>
        /// Obtener la informacion de forma cruda de la api en una respuesta 
        /// ResponseComprobanteMetadata
        /// </summary>
        /// <returns></returns>
        List<ResponseComprobanteMetadata> getResponseComprobanteMetadata();

        /// <summary>
        /// Retornar la cantidad total de los comporbantes disponibles en el periodo
        /// </summary>
        /// <returns></returns>
        int getTotalComprobantesPagina();

        /// <summary>
        /// Determinar si es la ultima pagina de resultados
        /// </summary>
        /// <returns></returns>
        Boolean isUltimaPagina();
        #endregion

        /// <summary>
        /// Realizar la consulta 
        /// </summary>
        /// <param name="token"></param>
        /// <param name="pagina"></param>
        /// <returns></returns>
        Task enviarAsync(string token, int pagina);

    }
}
