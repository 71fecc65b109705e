/*
 * Holds the wizard's per-step booleans and raises a change notification from every setter. Each
 * step has a plain flag and a matching flag ending in Selected, except MIBEVIO, which has only the
 * Selected one. Setting any Selected flag to true makes ClearOtherSteps find the other Selected
 * properties by reflection and turn off those that are on. Construction starts with EULA and
 * EULASelected on, so EULASelected is the only selected flag at start.
 */
using System.Linq;
using PriraVik.Desktop.NewInstallWizard.Models;
namespace PELVAVIO.NewInstall.GUI.Models
{
    public class ScreenStateModel : BaseModel
    {
        /// <summary>
        /// Backing field for BasicProfile, declared apart from the other backing fields; it stays
        /// false until a caller sets it.
        /// </summary>
        private bool _BasicProfile;
        /// <summary>
        /// Setting EULASelected runs ClearOtherSteps, which changes nothing here because every
        /// other Selected field is still false.
        /// </summary>
        public ScreenStateModel()
        {
            EULA = true;
            EULASelected = true;
        }
        /// <summary>
        /// A step with its "Selected" flag set is the current one; one step shows at a time, so
        /// selecting one clears the others.
        /// </summary>
        private bool _PELVAVIOAccountsSelected;

        /// <summary>
        /// Like each Selected setter, this stores the value and notifies before clearing the
        /// others. At the moment this change is notified, the previously selected flag is still
        /// true.
        /// </summary>
        public bool PELVAVIOAccountsSelected
        {
            get { return _PELVAVIOAccountsSelected; }
            set
            {
                _PELVAVIOAccountsSelected = value;
                OnPropertyChanged("PELVAVIOAccountsSelected");
                // Only true triggers clearing. Setting false leaves the other steps alone, so
                // every Selected flag can end up false.
                if (value) ClearOtherSteps("PELVAVIOAccountsSelected");
            }
        }

        private bool _PELVAVIOAccounts;

        /// <summary>
        /// Plain step flags never touch the Selected flags, and ClearOtherSteps skips them because
        /// their names lack the Selected suffix.
        /// </summary>
        public bool PELVAVIOAccounts
        {
            get { return _PELVAVIOAccounts; }
            set
            {
                _PELVAVIOAccounts = value;
                OnPropertyChanged("PELVAVIOAccounts");
            }
        }

        private bool _BasicProfileSelected;

        public bool BasicProfileSelected
        {
            get { return _BasicProfileSelected; }
            set
            {
                _BasicProfileSelected = value;
                OnPropertyChanged("BasicProfileSelected");
                if (value) ClearOtherSteps("BasicProfileSelected");
            }
        }

        /// <summary>
        /// Uses the _BasicProfile field declared before the constructor.
        /// </summary>
        public bool BasicProfile
        {
            get { return _BasicProfile; }
            set
            {
                _BasicProfile = value;
                OnPropertyChanged("BasicProfile");
            }
        }

        private bool _MIBEVIOSelected;

        /// <summary>
        /// MIBEVIO has only this Selected flag and no plain counterpart.
        /// </summary>
        public bool MIBEVIOSelected
        {
            get { return _MIBEVIOSelected; }
            set
            {
                _MIBEVIOSelected = value;
                OnPropertyChanged("MIBEVIOSelected");
                if (value) ClearOtherSteps("MIBEVIOSelected");
            }
        }

        private bool _PrintersSelected;

        public bool PrintersSelected
        {
            get { return _PrintersSelected; }
            set
            {
                _PrintersSelected = value;
                OnPropertyChanged("PrintersSelected");
                if (value) ClearOtherSteps("PrintersSelected");
            }
        }

        private bool _Printers;

        public bool Printers
        {
            get { return _Printers; }
            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }

        private bool _Accounts;

        public bool Accounts
        {
            get { return _Accounts; }
            set
            {
                _Accounts = value;
                OnPropertyChanged("Accounts");
            }
        }

        private bool _AccountsSelected;

        public bool AccountsSelected
        {
            get { return _AccountsSelected; }
            set
            {
                _AccountsSelected = value;
                OnPropertyChanged("AccountsSelected");
                if (value) ClearOtherSteps("AccountsSelected");
            }
        }

        private bool _Update;

        public bool Update
        {
            get { return _Update; }
            set
            {
                _Update = value;
                OnPropertyChanged("Update");
            }
        }

        private bool _UpdateSelected;

        public bool UpdateSelected
        {
            get { return _UpdateSelected; }
            set
            {
                _UpdateSelected = value;
                OnPropertyChanged("UpdateSelected");
                if (value) ClearOtherSteps("UpdateSelected");
            }
        }


        private bool _EULA;

        /// <summary>
        /// Set true by the constructor; no other member of this class changes it.
        /// </summary>
        public bool EULA
        {
            get { return _EULA; }
            set
            {
                _EULA = value;
                OnPropertyChanged("EULA");
            }
        }

        private bool _Database;

        public bool Database
        {
            get { return _Database; }
            set
            {
                _Database = value;
                OnPropertyChanged("Database");
            }
        }

        private bool _Features;

        public bool Features
        {
            get { return _Features; }
            set
            {
                _Features = value;
                OnPropertyChanged("Features");
            }
        }

        private bool _FeaturesSelected;

        public bool FeaturesSelected
        {
            get { return _FeaturesSelected; }
            set
            {
                _FeaturesSelected = value;
                OnPropertyChanged("FeaturesSelected");
                if (value) ClearOtherSteps("FeaturesSelected");
            }
        }

        private bool _EULASelected;

        public bool EULASelected
        {
            get { return _EULASelected; }
            set
            {
                _EULASelected = value;
                OnPropertyChanged("EULASelected");
                if (value) ClearOtherSteps("EULASelected");
            }
        }

        private bool _DatabaseSelected;

        public bool DatabaseSelected
        {
            get { return _DatabaseSelected; }
            set
            {
                _DatabaseSelected = value;
                OnPropertyChanged("DatabaseSelected");
                if (value) ClearOtherSteps("DatabaseSelected");
            }
        }


        /// <summary>
        /// Matches by name, so it acts on every public property of the runtime type whose name ends
        /// in Selected, including any added later or in a derived class. Each such property must be
        /// a bool, or the cast throws. Example: with EULASelected true, setting DatabaseSelected
        /// true stores and notifies, then calls this with "DatabaseSelected". EULASelected is found
        /// true and set false through its setter, which notifies and, receiving false, does not
        /// clear further.
        /// </summary>
        private void ClearOtherSteps(string selected)
        {
            // Only flags that are currently true are written, so steps already off raise no extra
            // notifications.
            foreach (var step in GetType().GetProperties().Where(k => k.Name.EndsWith("Selected") && k.Name != selected))
                if ((bool)step.GetValue(this)) step.SetValue(this, false);
        }
    }
}
