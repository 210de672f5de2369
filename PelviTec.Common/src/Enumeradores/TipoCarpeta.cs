namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Indicar los diferentes tipos de carpetas del sistema
    /// sirven para definir el nombre al iniciar
    /// </summary>
    public enum TipoCarpeta
    {
        /// <summary>
        /// The system uses these members to name its folders at startup, so renaming a member
        /// changes where files go.
        /// </summary>
        BD,
        CONFIGURACION,
        DESCARGAS,
        LOG,
        DATA,
        EXPORTACION
    }
}
