using PelviTec.Common.Contractos.Core.Servicios.Comunicacion.Impl;

using PelviTec.Common.Model;
using PelviTec.Common.Model.Parametros;

using System;
using System.Net.Http;
using System.Threading.Tasks;

using static System.Net.Mime.MediaTypeNames;

namespace PelviTec.Common.Contractos.Core.Servicios.Comunicacion
{
    /// <summary>
    /// Comprobantes usando metodo asincronico
    /// </summary>
    public interface IComprobantesHttpService 
    {
        /// <summary>
        /// Enviar peticion asincronica
        /// </summary>
        /// <param name="parametrosConsultaComprobantes"></param>
        /// <param name="token"></param>
        /// <param name="pagina"></param>
        /// <returns></returns>
        Task<IComprobantesHttpImpl> enviarAsync(ParametrosConsultaComprobantes parametrosConsultaComprobantes, string token, int pagina);
        /// <summary>
        /// Asks for the total count of invoices in the date range without fetching pages. It needs
        /// a valid token.
        /// </summary>
        Task<int> TotalAsync(string token, DateTime fechaInicial, DateTime fechaFinal);
    }
}
