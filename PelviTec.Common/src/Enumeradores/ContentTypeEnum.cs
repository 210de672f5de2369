namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Enumerador de tipos de contenido
    /// </summary>
    public enum ContentTypeEnum
    {
        /// <summary>
        /// Members use default numbering, so inserting one in the middle shifts the values of the
        /// members after it.
        /// </summary>
        JSON,
        XML,
        PDF
    }


}
