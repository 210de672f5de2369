using global::Polly;

using global::Polly.Wrap;


namespace PelviTec.Common.Polly
{
    /// <summary>
    /// Contrato para politicas de buenas practicas asincronas
    /// </summary>
    public interface IPolicyAsync
    {
        /// <summary>
        /// The async mirror of IPolicy. These policies must run with ExecuteAsync, because Polly
        /// keeps sync and async policies apart.
        /// </summary>
        AsyncPolicyWrap GetPoliciesAsync(ConfiguracionPolly option);
        AsyncPolicy GetRetryPolicyAsync(ConfiguracionPolly option);
        AsyncPolicy GetCircuitBreakerPolicyAsync(ConfiguracionPolly option);
    }
}
