namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Definir los tipos de media soportados
    /// </summary>
    public  enum MediaType
    {
        /// <summary>
        /// The members use default numbering, so their order decides each value.
        /// </summary>
        X_WWW_FORM_URLENCODED,
        JSON,
        TEXT_XML
    }
}
