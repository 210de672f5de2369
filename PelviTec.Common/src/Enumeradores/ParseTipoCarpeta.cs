namespace PelviTec.Common.Enumeradores
{
    public class ParseTipoCarpeta
    {
        /// <summary>
        /// El nombre de la carpeta es el nombre del tipo, por ejemplo BD o CONFIGURACION
        /// </summary>
        public static string parse(TipoCarpeta tipoCarpeta)
        {
            return tipoCarpeta.ToString();
        }
    }
}
