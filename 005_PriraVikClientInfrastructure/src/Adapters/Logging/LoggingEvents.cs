namespace PriraVik.Client.Infrastructure.Adapters.Logging
{
    /// <summary>
    /// Event ids that service jobs pass with their log entries.
    /// </summary>
    public static class LoggingEvents
    {
        /// <summary>A job is executing (ServiceJobBase.Log's default id).</summary>
        public const int Generic_ExecutingJob_Information = 100;
    }
}
