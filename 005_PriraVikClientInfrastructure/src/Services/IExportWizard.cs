using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// used to provide export service capabilities to Toolbox modules
    /// </summary>
    public interface IExportWizard
    {
        /// <summary>
        /// Exports the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        void Export(ExportData data);

        /// <summary>
        /// Gets the saved options.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        List<ExportDatabaseSetting> GetSavedOptions(ObjectDatabaseSearch search);

        /// <summary>
        /// Runs the export file.
        /// </summary>
        /// <param name="data">The data.</param>
        bool Run(RunExport data);
    }
}
