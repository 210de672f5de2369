using PelviTec.Common.Model.Parametros.ConexionBaseDatos;

using System.Data.Entity;

namespace PelviTec.Common.Contractos.Migraciones
{
    /// <summary>
    /// Contrato para ejecutar las migraciones de la base de datos
    /// </summary>
    public interface IDBMigracionImpl
    {
        /// <summary>
        /// Determina si la base de datos se instalo correctamente
        /// </summary>
        /// <returns></returns>
        bool isCorrect();

        /// <summary>
        /// Metodo que realiza las operaciones de instalacion de la base de datos
        /// </summary>
        /// <param name="parametros"></param>
        void migration(ParametrosDBConexion parametros);

        /// <summary>
        /// Cantidad de tablas que tiene la BD
        /// </summary>
        /// <returns></returns>
        int countTable();
    }
}
