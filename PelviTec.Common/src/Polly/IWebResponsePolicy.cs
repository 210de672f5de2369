namespace PelviTec.Common.Polly
{
    /// <summary>
    /// Politicas sincronas y asincronas de las peticiones web
    /// </summary>
    public interface IWebResponsePolicy : IPolicy, IPolicyAsync
    {
    }
}
