namespace PriraVik.Client.Infrastructure.Adapters.Logging
{
    /// <summary>
    /// Kind of a log entry. The values are those of System.Diagnostics.TraceEventType, so an entry
    /// maps straight onto a trace severity; BusinessInformation, Exception and Unspecified are the
    /// program's own.
    /// </summary>
    public enum TraceEventType
    {
        Unspecified = 0,
        Critical = 1,
        Error = 2,
        Warning = 4,
        Information = 8,
        Verbose = 16,
        Start = 256,
        Stop = 512,
        Suspend = 1024,
        Resume = 2048,
        Transfer = 4096,
        Exception = Error,
        BusinessInformation = Information,
    }
}
