/*
 * Log entry as read back from the Logs table; LogProfile fills it from the Logs entity by matching
 * property names.
 */
namespace PelviTec.Common.Model
{
    /// <summary>
    /// Modelo de la entidad Logs
    /// </summary>
    public class LogModel
    {
        public string id { get; set; }
        public string Timestamp { get; set; }
        public string Level { get; set; }
        public string RenderedMessage { get; set; }
        public string Exception { get; set; }
        public string Properties { get; set; }
    }
}
