namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Definir si el cfdi per4tenece a emitidas o recibidas
    /// </summary>
    public enum Movimiento
    {
        /// <summary>
        /// TODAS is only a filter meaning both directions. A stored invoice is either emitted or
        /// received.
        /// </summary>
        EMITIDAS,
        RECIBIDAS,
        TODAS
    }

    }
