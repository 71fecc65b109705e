using System;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// A data source provider the import, export and Link screens can read from: its name, the
    /// provider type that reads it, and the view model that sets up its connection.
    /// </summary>
    public class DataSource
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type ProviderType { get; set; }
        public Type ConnectionManagerType { get; set; }
    }
}
