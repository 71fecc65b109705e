// The contract of ImportFromTemplate, which ImportService (for 078
// and the other callers of IImportService) and the import list screen resolve.
using System;
using System.Data;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.ImportWizard.GUI
{
    public interface IImportFromTemplate
    {
        /// <summary>True while rows are being imported.</summary>
        bool Importing { get; }

        /// <summary>Imports the file through the saved template named in run.</summary>
        void Run(RunImport run);

        /// <summary>Reads the file through the saved template and returns the rows as read.</summary>
        DataTable ReturnTable(RunImport run);

        /// <summary>Asks for the save level, then imports through the saved template databaseID.</summary>
        void RunImport(int databaseID, IImportableProvider importableSource, Type importType, string jobID,
            object additionalDataSourceDataType, bool blocking, bool basic);
    }
}
