namespace PelviTec.Common.Contractos.Core.Servicios.YAML
{
    /// <summary>
    /// Definir los metodos para la serializacion y deserializacion de los archivos YAML de configuracion
    /// </summary>
    public interface IConfiguracionYAML<T>
    {
        string serializar(T value);
        T deserializar(string yamlInput);
    }
}
