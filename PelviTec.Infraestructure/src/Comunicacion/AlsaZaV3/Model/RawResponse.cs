/*
 * Holds one HTTP reply: a numeric status, two text fields and Value, which the constructor fills
 * with the same text as Mensaje.
 */
namespace PelviTec.Infraestructure.Comunicacion.AlsaZaV3.Model
{
    public class RawResponse
    {
        public RawResponse(string contenido, int code, string mensaje)
        {
            Contenido = contenido;
            Codigo = code;
            Mensaje = mensaje;
            this.Value = mensaje;
        }

        public string Contenido { get; set; }
        public int Codigo { get; set; }
        public string Mensaje { get; set; }

        public string Value { get; set; }
        
    }
}
