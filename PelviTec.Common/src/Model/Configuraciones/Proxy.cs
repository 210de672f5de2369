namespace PelviTec.Common.Model.Configuraciones
{
    /// <summary>
    /// Proxy de las peticiones; IsProxy es el texto "true" o "false"
    /// </summary>
    public class Proxy
    {
        public string IsProxy { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }

        public int getPortInt()
        {
            return Port;
        }
    }
}
