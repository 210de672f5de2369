namespace PelviTec.Common.Contractos.Migraciones
{

    /// <summary>
    /// Definicion de metodos
    /// </summary>
    public interface IDBMigracion
    {
        /// <summary>
        /// Runs the migration. isSuccessful and countTable report on the result afterwards.
        /// </summary>
        void up();
        bool isSuccessful();
        int countTable();
    }
}
