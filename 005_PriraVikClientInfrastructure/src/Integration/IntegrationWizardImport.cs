using PriraVik.Client.Infrastructure.IntegrationWizard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// This object is being passed with the EventIDsIntegrationWizard.ListenToFileID event message from the MAIN LAPP to the FITO LAPP FileIOLAPP (in this dll
    /// when the LINK engine fires the event to help fox import the selected integration information from the main form(LINK), to the reply required by the fileIO (FITO) messaging base.
    /// </summary>
    public class IntegrationWizardImport
    {


        /// <summary>
        /// Specifies the search mechanism for selecting specific packages to send to the integration - some integrations only need (or we only want to allow) certain objects in all of link to point to them.  
        /// This is this lookup field to help bind the FITO/IYUI LAPP app to the event aggregator of Primsis inside LINK for select the correct items on our side.
        /// </summary>
        public enum LookupType
        {
            /// <summary>
            /// ID looks up a record directly by name or database value and is the default.
            /// </summary>
            ID,  // This is the database lookup outtright - search based on the name and database value for the record
            /// <summary>
            /// MappedExistingValues searches using the entries in MappedSearchValues.
            /// </summary>
            MappedExistingValues, // this is a search based on all of the mapped values we want to get them to the database value.
            /// <summary>
            /// Form shows the objects so the user can choose the record to run.
            /// </summary>
            Form // this is a search based on displaying the form objects and allowing the user to select the individual database integration object we need to run or sending back the object default
        }
        /// <summary>
        /// Type of lookup you are doing on the client side.
        /// </summary>
        public LookupType SearchType { get; set; }

        /// <summary>
        /// only one value should be sent to FITO
        /// </summary>
        public Boolean SingleRecordOnly { get; set; }

        /// <summary>
        /// This is the unique GUID of an integration wizard led to LINK from the FITO/IYUI Link 2.0 session wizard screen.
        /// </summary>
        public string IntegrationWizardGUID { get; set; }

        /// <summary>
        /// The unique name or database ID you can use instead of the GUID for calling the direct wizard
        /// </summary>
        public string IntegrationWizardUniqueID { get; set; }

        /// <summary>
        /// The attribute value we are searching for on the incoming mapping.
        /// </summary>
        public string LookupValue { get; set; }

        /// <summary>
        /// Using the exact Mapped Wizard Attribute and value combination you can search 
        /// </summary>
        public List<WizardLookupField> MappedSearchValues { get; set; }

        /// <summary>
        /// Undo the automatic error dialog handling and let the calling LAPP app handle the errors itself
        /// </summary>
        public Boolean DisplayLookupErrors { get; set; }

        /// <summary>
        /// The defaults are an ID lookup, any number of results, empty identifiers, and errors
        /// shown to the user.
        /// </summary>
        public IntegrationWizardImport()
        {
            this.SearchType = LookupType.ID;
            this.SingleRecordOnly = false;
            this.IntegrationWizardGUID = "";
            IntegrationWizardUniqueID = "";
            this.LookupValue = "";
            // Errors are shown by default; setting this to false leaves error handling to the
            // calling app.
            DisplayLookupErrors = true;
            this.MappedSearchValues = new List<WizardLookupField>();
        }
    }
}
