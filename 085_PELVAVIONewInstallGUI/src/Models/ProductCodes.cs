/*
 * Bindable model for a module's product code, with a name, check digits and a validity flag; every
 * setter except IsValid raises a change notification. It is a separate type from the
 * business-object ProductCodes that the activation model validates and saves, which is why that
 * model always writes the full namespace.
 */
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public class ProductCodes : BaseModel
    {
        private string _ModuleID;
        private string _AccountNumber;
        private string _Name;
        private string _CheckDigits;
        private string _ProductCode;
        private bool _IsValid;

        /// <summary>
        /// ProductCode is left null, while the other string fields start empty.
        /// </summary>
        public ProductCodes()
        {
            AccountNumber = "";
            
            Name = "";
            CheckDigits = "";
            ModuleID = "";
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

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string CheckDigits
        {
            get { return _CheckDigits; }
            set
            {
                _CheckDigits = value;
                OnPropertyChanged("CheckDigits");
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

        public bool IsValid
        {
            get { return _IsValid; }
            set { _IsValid = value; }
        }
    }
}
