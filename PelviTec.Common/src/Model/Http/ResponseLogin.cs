namespace PelviTec.Common.Model.Http
{
    /// <summary>
    /// Respuesta del login y del refresh token
    /// </summary>
    public class ResponseLogin
    {
        public string token { get; set; }
        public string vigencia { get; set; }
        public string message { get; set; }
    }
}
