/*
 * Resilience settings with defaults: a 30-second timeout, three retries 30 seconds apart, and a
 * 60-second break after ten handled events.
 */
namespace PelviTec.Common.Polly
{
    public class ConfiguracionPolly
    {
        public int TimeoutSeconds { get; set; } = 30;
        public int RetryCount { get; set; } = 3;
        public int SleepDurationSeconds { get; set; } = 30;
        public int HandledEventsAllowedBeforeBreaking { get; set; } = 10;
        public int DurationOfBreakSeconds { get; set; } = 60;
    }
}
