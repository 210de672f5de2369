namespace PelviTec.Common.Model.Http
{
    /// <summary>
    /// Respuesta de la API: Gson es el cuerpo, Contenido el nombre del estatus y Codigo su numero
    /// </summary>
    public class Response
    {
        public Response(string gson, string contenido, int codigo)
        {
            Gson = gson;
            Contenido = contenido;
            Codigo = codigo;
        }

        public string Gson { get; set; }
        public string Contenido { get; set; }
        public int Codigo { get; set; }
    }
}
