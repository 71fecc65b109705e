/*
 * Holds one row of the activation list: the module id and name that need a code, plus the product
 * code, account number, employee ID and check code entered for it. Every setter except CheckCode
 * raises a change notification so that bound views refresh.
 */
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public class ProductCodeNeededModel : BaseModel
    {
        private string _ModuleID;
        private string _EmployeeID;
        private string _AccountNumber;
        private string _ProductCode;
        private string _ModuleName;
        private string _CheckCode;
        
        /// <summary>
        /// Raises no notification, so a view bound to it will not see later changes.
        /// </summary>
        public string CheckCode
        {
            get { return _CheckCode; }
            set { _CheckCode = value; }
        }

        public string ModuleName
        {
            get { return _ModuleName; }
            set
            {
                _ModuleName = value;
                OnPropertyChanged("ModuleName");
            }
        }

        public string ProductCode
        {
            get { return _ProductCode; }
            set
            {
                _ProductCode = value;
                OnPropertyChanged("ProductCode");
            }
        }

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        public string EmployeeID
        {
            get { return _EmployeeID; }
            set
            {
                _EmployeeID = value;
                OnPropertyChanged("EmployeeID");
            }
        }

        public string ModuleID
        {
            get { return _ModuleID; }
            set
            {
                _ModuleID = value;
                OnPropertyChanged("ModuleID");
            }
        }

        /// <summary>
        /// String fields start empty so the activation model can call Trim on ProductCode without a
        /// null check; ModuleName and CheckCode start null.
        /// </summary>
        public ProductCodeNeededModel()
        {
            ProductCode = "";
            AccountNumber = "";
            EmployeeID = "";
            ModuleID = "";
        }

    }
}
