/*
 * Builds Polly policies, in sync and async forms, that retry on any exception after a fixed wait
 * and open a circuit after repeated failures. Every call creates new policy instances from the
 * ConfiguracionPolly values, so breaker state is kept only within the policy that one call
 * returns.
 */
using global::Polly;
using global::Polly.Wrap;
using System;

namespace PelviTec.Common.Polly
{
    /// <summary>
    /// Reintentos y circuit breaker de las peticiones web, tomados de ConfiguracionPolly
    /// </summary>
    public class WebResponsePolicy : IWebResponsePolicy
    {
        public PolicyWrap GetPolicies(ConfiguracionPolly option)
        {
            // Retry is the outer policy, so each attempt passes through the breaker; once it
            // opens, the BrokenCircuitException is also an Exception and is retried.
            return Policy.Wrap(GetRetryPolicy(option), GetCircuitBreakerPolicy(option));
        }

        public Policy GetRetryPolicy(ConfiguracionPolly option)
        {
            // The wait ignores the attempt number. With RetryCount 3 and SleepDurationSeconds 2, a
            // call that keeps failing runs four times, with a 2-second wait before each retry.
            return Policy.Handle<Exception>().WaitAndRetry(option.RetryCount, intento => TimeSpan.FromSeconds(option.SleepDurationSeconds));
        }

        public Policy GetCircuitBreakerPolicy(ConfiguracionPolly option)
        {
            // After HandledEventsAllowedBeforeBreaking consecutive exceptions, calls fail at once
            // for DurationOfBreakSeconds.
            return Policy.Handle<Exception>().CircuitBreaker(option.HandledEventsAllowedBeforeBreaking, TimeSpan.FromSeconds(option.DurationOfBreakSeconds));
        }

        /// <summary>
        /// Same composition as GetPolicies, built from the async variants.
        /// </summary>
        public AsyncPolicyWrap GetPoliciesAsync(ConfiguracionPolly option)
        {
            return Policy.WrapAsync(GetRetryPolicyAsync(option), GetCircuitBreakerPolicyAsync(option));
        }

        public AsyncPolicy GetRetryPolicyAsync(ConfiguracionPolly option)
        {
            return Policy.Handle<Exception>().WaitAndRetryAsync(option.RetryCount, intento => TimeSpan.FromSeconds(option.SleepDurationSeconds));
        }

        public AsyncPolicy GetCircuitBreakerPolicyAsync(ConfiguracionPolly option)
        {
            return Policy.Handle<Exception>().CircuitBreakerAsync(option.HandledEventsAllowedBeforeBreaking, TimeSpan.FromSeconds(option.DurationOfBreakSeconds));
        }
    }
}
