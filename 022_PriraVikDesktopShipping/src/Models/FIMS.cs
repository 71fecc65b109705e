using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Enums;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The shipping screen's international mail service choices: whether the service is on, which
    /// service levels the profile allows, and the declaration made for the contents.
    /// </summary>
    public class FIMS : BaseModel
    {
        private bool _IsEnabled;
        private bool _MailViewServiceAllowed;
        private bool _PremiumServiceAllowed;
        private bool _StandardServiceAllowed;
        private FIMS_Declaration _Declaration;

        public bool IsEnabled { get { return _IsEnabled; } set { _IsEnabled = value; OnPropertyChanged("IsEnabled"); } }
        public bool MailViewServiceAllowed { get { return _MailViewServiceAllowed; } set { _MailViewServiceAllowed = value; OnPropertyChanged("MailViewServiceAllowed"); } }
        public bool PremiumServiceAllowed { get { return _PremiumServiceAllowed; } set { _PremiumServiceAllowed = value; OnPropertyChanged("PremiumServiceAllowed"); } }
        public bool StandardServiceAllowed { get { return _StandardServiceAllowed; } set { _StandardServiceAllowed = value; OnPropertyChanged("StandardServiceAllowed"); } }
        public FIMS_Declaration Declaration { get { return _Declaration; } set { _Declaration = value; OnPropertyChanged("Declaration"); } }
    }
}
