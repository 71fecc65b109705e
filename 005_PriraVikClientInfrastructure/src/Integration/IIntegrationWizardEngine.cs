/*
 * Runs integration wizard work: batches by job ID, with or without a file name, and events by
 * primary ID, with or without a values dictionary. SetIntegration selects a wizard by ID and
 * ClearSelected drops the selection.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Integration
{
    public interface IIntegrationWizardEngine
    {
        #region Members
        void ProcessBatch(string jobID, object additionalInformation);

        void ProcessBatch(string jobID, object additionalInformation, string fileName);

        List<string> ExportMappingGUID { get; }

        string ImportMappingTypeGUID { get; }
        #endregion

        IIntegrationWizardEngine GetNewIntegrationInstance(int id);

        List<IntegrationWizardItem> GetWizardIntegrations();

        void SetIntegration(int ID);

        void ClearSelected();

        /// <summary>
        /// Declared as int?, so it can be null.
        /// </summary>
        int? LoadedWizardID { get; }

        List<object> GetObjects(IntegrationWizardImport import);

        List<IntegrationWizardItem> GetWizardBatches(List<string> groupingIDs);

        void SaveObject(string IntegrationID, object toSave);

        void ProcessEvent(string primaryID);

        void ProcessEvent(string primaryID, Dictionary<string, object> Values);
    }
}
