namespace PelviTec.Common.Model
{
    /// <summary>
    /// Total de comprobantes del periodo
    /// </summary>
    public class ResponseTotalComprobante
    {
        public int encontrados { get; set; }
    }
}
