namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Definir que tipo de consulta se desea hacia el TBL_METADATA_CFDI
    /// 3dias
    /// 2dias
    /// 1dia
    /// </summary>
    public enum TipoRangoFechaBusquedaCFDI
    {
        /// <summary>
        /// Desde hoy menos tres dias
        /// </summary>
        TRES_DIA_ATRAS,

        /// <summary>
        /// Desde hoy menos dos dias
        /// </summary>
        DOS_DIAS_ATRAS,

        /// <summary>
        /// Desde hoy menos un dia
        /// </summary>
        UN_DIA_ATRAS
    }
    }
