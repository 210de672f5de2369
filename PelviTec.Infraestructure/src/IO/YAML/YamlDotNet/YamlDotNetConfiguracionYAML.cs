using PelviTec.Common.Contractos.Core.Servicios.YAML;
using PelviTec.Common.Model.Configuraciones;
using System;
using System.Threading;
using YamlDotNet.Serialization;

namespace PelviTec.Infraestructure.IO.YAML.YamlDotNet
{
    /// <summary>
    /// Both methods serialize access through a single static lock shared by every instance in the
    /// process.
    /// </summary>
    public class YamlDotNetConfiguracionYAML : IYamlDotNetConfiguracionYAML
    {
        public Configuracion deserializar(string yamlInput)
        {
            // Null is rejected up front; an empty string still goes to YamlDotNet.
            if (yamlInput == null)
            {
                throw new ArgumentNullException("yamlInput");
            }

            // Fixed 10 ms pause on every call before taking the lock, so each call costs at least
            // that long.
            Thread.Sleep(10);

            lock (_locker)
            {
                // A new deserializer is built each time, so no YamlDotNet state is shared between
                // calls.
                var deserializer = new DeserializerBuilder().Build();
                return deserializer.Deserialize<Configuracion>(yamlInput);
            }
        }

        public string serializar(Configuracion value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            string result = "";

            Thread.Sleep(10);

            lock (_locker)
            {
                var serializer = new SerializerBuilder().Build();
                result = serializer.Serialize(value);
            }

            return result;
        }

        //Nota: Lock para evitar que si entran multiples hilos a usar la aplicacion al mismo tiempo no cause conflictos en los accesos,
        //      principalmente con la BD-SQLite y los YAML's.
        private static object _locker = new object();
    }
}
