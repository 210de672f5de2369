using global::Polly;

using global::Polly.Wrap;


namespace PelviTec.Common.Polly
{
    /// <summary>
    /// Contrato para politicas de buenas practicas
    /// </summary>
    public interface IPolicy
    {
        /// <summary>
        /// Sync policies built from one ConfiguracionPolly: retry, circuit breaker, and their
        /// combination in a PolicyWrap.
        /// </summary>
        PolicyWrap GetPolicies(ConfiguracionPolly option);
        Policy GetRetryPolicy(ConfiguracionPolly option);
        Policy GetCircuitBreakerPolicy(ConfiguracionPolly option);
    }
}
