namespace PelviTec.Common.Model.Configuraciones
{
    /// <summary>
    /// Servidor de la API; solo se usa cuando IsActivado es verdadero
    /// </summary>
    public class API
    {
        public bool IsActivado { get; set; }
        public string Protocol { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
    }
}
