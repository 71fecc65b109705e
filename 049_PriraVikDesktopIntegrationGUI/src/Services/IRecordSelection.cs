using PriraVik.Integration.Business;
using System.Data;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    /// <summary>
    /// Represents a service which allows record to select from a data table.
    /// </summary>
    public interface IRecordSelection
    {
        /// <summary>
        /// Sets RecordSelection enabled/disabled.
        /// </summary>
        bool RecordSelectionEnabled { get; set; }

        /// <summary>
        /// Sets table sorting enabled/disabled.
        /// </summary>
        bool SortingEnabled { get; set; }

        /// <summary>
        /// Selects the records.
        /// </summary>
        /// <param name="table">A data table.</param>
        /// <param name="mapping">The integration mapping template.</param>
        /// <returns></returns>
        DataTable SelectRecords(DataTable table, IntegrationMappingTemplate mapping);
    }
}
