using PriraVik.BusinessObjects;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.Client.Infrastructure.DataSource
{
    /// <summary>
    /// This allows a datasource to be defined.  All datasource are used to retrieve data from a source, convert
    /// it into a standard format so that it can be viewed and used to create and open shipments without concearning
    /// where the data actually came from
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// The ProviderSource this data source is bound to.
        /// </summary>
        ProviderSource Provider { get; set; }

        bool InsertAllowed { get; }

        bool UpdateAllowed { get; }

        bool ReadAllowed { get; }

        /// <summary>
        /// The permission flags state which operations a data source supports; callers check them
        /// before calling Insert, Update or a parameterized lookup.
        /// </summary>
        bool ParameterizedLookupAllowed { get; }

        bool ParameterizedWritebackAllowed { get; }

        List<string> TableNames { get; }

        List<string> ColumnNames(string TableName);

        List<string> KeyNames(string TableName);

        DataTable GetRecords(SelectionCriteria search);

        void Insert(Dictionary<string, object> insertItems);
        /// <summary>
        /// KeyColumns names which entries of the dictionary identify the row to update.
        /// </summary>
        void Update(Dictionary<string, object> insertItems, List<string> KeyColumns);

        /// <summary>
        /// Takes a raw command string, separate from the criteria-based GetRecords overload.
        /// </summary>
        DataTable GetRecords(string command);
        void RunCommand(string commnad);

    }
}
