/*
 * Holds a stored login; CredencialProfile maps it by matching names to CredencialModel, which adds
 * an Apikey.
 */
using System;

namespace PelviTec.Common.Entidades
{
    /// <summary>
    /// Model para la entidad Credencial
    /// </summary>
    public class Credencial
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Nombre { get; set; }
        public string Rol { get; set; }
        public DateTime FechaExpiracion { get; set; }
    }
}
