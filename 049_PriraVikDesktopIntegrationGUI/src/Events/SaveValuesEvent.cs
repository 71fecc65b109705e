/*
 * Declares a Prism aggregator event whose payload extends ExportParameters with a unique ID and a
 * cancel flag.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Integration.Business;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class SaveValuesOnDemandStatus : CompositePresentationEvent<SaveValuesOnDemandPayload>
    {
        public SaveValuesOnDemandStatus() : base() { }

    }

    public class SaveValuesOnDemandPayload : ExportParameters
    {
        public string UniqueID { get; set; }
        public bool Cancel { get; set; }

        /// <summary>
        /// The base ExportParameters constructor runs first. This one then sets UniqueID to empty
        /// and Cancel to false, leaving inherited members as the base left them.
        /// </summary>
        public SaveValuesOnDemandPayload()
        {
            UniqueID = "";
            Cancel = false;
        }
    }
}
