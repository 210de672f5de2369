/*
 * Entity mapped to the Consultas table. It holds the requested date range, the user, when the
 * query was requested and its current status.
 */
using PelviTec.Common.Enumeradores;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelviTec.Common.Entidades
{
    /// <summary>
    /// Model para consultas sat online
    /// </summary>
    [Table("Consultas")]
    public class Consulta
    {
	    /// <summary>
	    /// Text key used to find the row when its status is updated.
	    /// </summary>
	    public String IdConsulta  { get; set; }
        public DateTime FechaInicial { get; set; }
        public DateTime FechaFinal { get; set; }
        public string Usuario { get; set; }
        public TipoEstatusConsulta TipoEstatusConsulta { get; set; }
        public DateTime FechaSolicitado { get; set; }
   

    }

}
