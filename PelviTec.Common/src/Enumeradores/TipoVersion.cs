namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Indicar la version de CFDI a inspeccionar
    /// </summary>
    public enum TipoVersion
    {
        /// <summary>
        /// The order differs from the version numbers, since TRES_DOS follows TRES_TRES. AMBOS maps
        /// to no version filter.
        /// </summary>
        TRES_TRES,
        TRES_DOS,
        CUATRO_CERO,
        AMBOS
    }
}
