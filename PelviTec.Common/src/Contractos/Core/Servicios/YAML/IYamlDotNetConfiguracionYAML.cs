using PelviTec.Common.Model.Configuraciones;

namespace PelviTec.Common.Contractos.Core.Servicios.YAML
{
    /// <summary>
    /// Serializacion YAML de la configuracion con YamlDotNet
    /// </summary>
    public interface IYamlDotNetConfiguracionYAML : IConfiguracionYAML<Configuracion>
    {
    }
}
