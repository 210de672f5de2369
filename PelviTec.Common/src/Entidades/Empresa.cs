namespace PelviTec.Common.Entidades
{
    /// <summary>
    /// Model para la entidad Empresa
    /// </summary>
    public class Empresa
    {
        /// <summary>
        /// RFC de la empresa
        /// </summary>
        public string RFC { get; set; }


        /// <summary>
        /// Razon social de la empresa
        /// </summary>
        public string RazonSocial { get; set; }


    }
}
