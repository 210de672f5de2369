/*
 * Converts a status key into a TipoEstatusConsulta value by comparing it with the exact names of
 * nine enum members. Matching is case-sensitive and ordinal, so "en_espera" or " EN_ESPERA" is
 * rejected. Any key that is not one of those names throws instead of falling back to a default.
 */
using System;

namespace PelviTec.Common.Enumeradores
{
    public class ParseTipoEstatusConsulta
    {
        public static TipoEstatusConsulta parseStringToEnum(string clave)
        {
            // This starting value is never returned as a fallback, because every matched case
            // overwrites it and the default case throws.
            var tipo = TipoEstatusConsulta.EN_ESPERA;
            switch (clave)
            {
                // nameof yields the member's name as a constant, so renaming an enum member also
                // changes the key this switch expects.
                case (nameof(TipoEstatusConsulta.EN_ESPERA)):
                    tipo = TipoEstatusConsulta.EN_ESPERA;
                    break;
                case (nameof(TipoEstatusConsulta.PROCESANDO)):
                    tipo = TipoEstatusConsulta.PROCESANDO;
                    break;
                case (nameof(TipoEstatusConsulta.DESCARGANDO)):
                    tipo = TipoEstatusConsulta.DESCARGANDO;
                    break;
                case (nameof(TipoEstatusConsulta.DESCARGANDO_ZIP)):
                    tipo = TipoEstatusConsulta.DESCARGANDO_ZIP;
                    break;
                case (nameof(TipoEstatusConsulta.COMPLETADO)):
                    tipo = TipoEstatusConsulta.COMPLETADO;
                    break;
                case (nameof(TipoEstatusConsulta.FALLO)):
                    tipo = TipoEstatusConsulta.FALLO;
                    break;
                case (nameof(TipoEstatusConsulta.FALLO_SERVIDOR)):
                    tipo = TipoEstatusConsulta.FALLO_SERVIDOR;
                    break;
                case (nameof(TipoEstatusConsulta.COMPLETADO_CON_FALTANTES)):
                    tipo = TipoEstatusConsulta.COMPLETADO_CON_FALTANTES;
                    break;
                case (nameof(TipoEstatusConsulta.FALLO_REPETIR)):
                    tipo = TipoEstatusConsulta.FALLO_REPETIR;
                    break;
                default:
                    // A null or empty clave matches no case and ends up here as well.
                    throw new Exception("Tipo de estatus no definido");
            }

            return tipo;
        }
    }
}
