namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Definir los verbos/metodos http soportados
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// The values start at 1, so default(HttpMethod), which is 0, matches neither member.
        /// </summary>
        GET=1,
        POST=2
    }
}
