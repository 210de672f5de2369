namespace PelviTec.Common.Model
{
    /// <summary>
    /// Modelo de la entidad Empresa
    /// </summary>
    public class EmpresaModel
    {
        public string RFC { get; set; }
        public string RazonSocial { get; set; }
    }
}
