namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// What a transaction reports to the reporting service: the module and service it came from,
    /// its source, how many items it carried, and whether reporting is on.
    /// </summary>
    public class ReportingServiceData
    {
        public ReportingServiceData()
        {
            ModuleName = "";
            Source = "";
            Service = "";
        }

        public string ModuleName { get; set; }
        public string Source { get; set; }
        public string Service { get; set; }
        public int Count { get; set; }
        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// The core modules a user profile belongs to.
    /// </summary>
    public enum CoreModuleName
    {
        PriraVik,
        PELVAVIO,
    }
}
