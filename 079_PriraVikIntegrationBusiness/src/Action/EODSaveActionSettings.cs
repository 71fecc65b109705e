/*
 * Serializable settings pairing an integration unique ID with an EOD export type; a new instance
 * starts with an empty ID and AllSinceLastExport.
 */
namespace PriraVik.Integration.Business.Action
{
    [System.Serializable]
    public class EODSaveActionSettings
    {
        public string IntegrationUniqueID { get; set; }

        public EODExportTypes ExportType { get; set; }

        public EODSaveActionSettings()
        {
            this.IntegrationUniqueID = "";
            this.ExportType = EODExportTypes.AllSinceLastExport;
        }
                
    }
}
