// Stand-in for the invoice validation web API: ApiValidacion.exe <puerto> <api-key>[,<api-key>...]
using System;
using System.IO;
using System.Threading;

namespace ApiValidacion
{
    /// <summary>
    /// Needs a port and keys (otherwise exits with code 2), starts a ServidorApi, then blocks
    /// forever.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Uso: ApiValidacion.exe <puerto> <api-key>[,<api-key>...]");
                Environment.Exit(2);
            }
            string datos = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datos");
            using (new ServidorApi(int.Parse(args[0]), datos, args[1].Split(',')))
            {
                Console.WriteLine("API de validacion en http://127.0.0.1:" + args[0] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
