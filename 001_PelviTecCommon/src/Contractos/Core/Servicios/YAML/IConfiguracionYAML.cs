namespace PelviTec.Common.Contractos.Core.Servicios.YAML
{
    /// <summary>
    /// Definir los metodos para la serializacion y deserializacion de los archivos YAML de configuracion
    /// </summary>
    public interface IConfiguracionYAML<Configuracion>
    {
        /// <summary>
        /// Configuracion here is a generic type parameter and hides the model class of the same
        /// name.
        /// </summary>
        string serializar(Configuracion value);
        Configuracion deserializar(string yamlInput);
    }
}
