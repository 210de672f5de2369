namespace PelviTec.Common.Model
{
    /// <summary>
    /// Modelo de la entidad Apikey
    /// </summary>
    public class ApikeyModel
    {
        public string Email { get; set; }
        public string ApiKey { get; set; }
    }
}
