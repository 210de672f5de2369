namespace PelviTec.Common.Model.Configuraciones
{
    /// <summary>
    /// Configuracion del sistema guardada en el archivo YAML
    /// </summary>
    public class Configuracion
    {
        public BD BD { get; set; }
        public RutaArchivos RutaArchivos { get; set; }
        public Tarea Tarea { get; set; }
        public API API { get; set; }
        public Proxy Proxy { get; set; }
        public Exportacion Exportacion { get; set; }
    }
}
