/*
 * Holds the fields of one integration entry (a name, a unique ID string, a wizard flag and an
 * optional wizard integration database ID), each exposed as a plain get/set property over a
 * private field.
 */
namespace PriraVik.Desktop.Client
{
    public class IntegrationItem {

        string _Name;
        string _UniqueID;
        bool _Wizard;

        int? _WizardIntegrationDatabaseID;

        public int? WizardIntegrationDatabaseID {
            get { return _WizardIntegrationDatabaseID; }
            set { _WizardIntegrationDatabaseID = value; }
        }

        public bool Wizard {
            get { return _Wizard; }
            set { _Wizard = value; }
        }
        
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public string UniqueID {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }


        /// <summary>
        /// Starts with empty strings, false and null, so the strings are not null unless a caller
        /// assigns null.
        /// </summary>
        public IntegrationItem() {
            this.Name = "";
            this.UniqueID = "";
            this.WizardIntegrationDatabaseID = null;
            this.Wizard = false;
        }

    }
}
