/*
 * Imports data: reads saved settings matching a search, runs an import, or returns only a
 * DataTable for the same import description.
 */
using System.Collections.Generic;
using System.Data;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IImportService
    {
        List<ExportDatabaseSetting> GetSavedOptions(ObjectDatabaseSearch search);

        void RunImport(RunImport data);

        DataTable ReturnTableOnly(RunImport data);
    }
}
