using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A kind of data source a module offers to the import, export and Link screens: the
    /// IDataSource type that reads it and the view model that edits its connection.
    /// </summary>
    public class DataSource
    {
        public string Name { get; set; }

        public Type ProviderType { get; set; }

        public Type ConnectionManagerType { get; set; }

        public DataSource()
        {
            Name = "";
        }
    }
}
