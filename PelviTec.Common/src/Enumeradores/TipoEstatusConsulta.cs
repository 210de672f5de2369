namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Estatus de una consulta sat online
    /// </summary>
    public enum TipoEstatusConsulta
    {

        /// <summary>
        /// Values are implicit, so if a status is stored as a number, reordering or inserting
        /// members changes what stored records mean.
        /// </summary>
        EN_ESPERA,
        PROCESANDO,

        DESCARGANDO,

        COMPLETADO,

        FALLO,

        DESCARGANDO_ZIP,

        FALLO_SERVIDOR,

        COMPLETADO_CON_FALTANTES,

        FALLO_REPETIR


      
    }
}
