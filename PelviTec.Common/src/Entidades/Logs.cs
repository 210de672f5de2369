using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelviTec.Common.Entidades
{
    /// <summary>
    /// Model para la entidad Logs SQLITE
    /// </summary>
    [Table("Logs")]
    public class Logs
    {

        /// <summary>
        /// Id autonumerico
        /// </summary>
        public string id { get; set; } = "";

        /// <summary>
        /// Tiempo del log
        /// </summary>
        public string Timestamp { get; set; }

        /// <summary>
        /// Level del log
        /// </summary>
        public string Level { get; set; } = "";

        /// <summary>
        /// RenderedMessage
        /// </summary>
        public string RenderedMessage { get; set; }

        /// <summary>
        /// Excepcion del mensaje
        /// </summary>
        public string Exception { get; set; } = "";

        /// <summary>
        /// Properties en XML
        /// </summary>
        public string Properties { get; set; }

    }
}
