namespace PelviTec.Common.Enumeradores
{
    /// <summary>
    /// Estatus de los comprobantes
    /// </summary>
    public enum Estatus
    {
        VIGENTE,
        CANCELADO,
        TODOS
    }
    }
