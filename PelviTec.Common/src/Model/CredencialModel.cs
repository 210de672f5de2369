using System;

namespace PelviTec.Common.Model
{
    /// <summary>
    /// Modelo de la credencial; Apikey viaja en el encabezado api-key del login
    /// </summary>
    public class CredencialModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Nombre { get; set; }
        public string Rol { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public string Apikey { get; set; }
    }
}
