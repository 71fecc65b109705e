/*
 * Wraps a ThirdPartyAccount created in the constructor with an empty number and name, a null
 * DatabaseID and TrackingOnly false; the Account setter can replace or null it.
 */
using PriraVik.BusinessObjects;


namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class ThirdParty : BaseModel
    {
        private ThirdPartyAccount _Account;

        public ThirdParty()
        {
            Account = new ThirdPartyAccount();
            Account.AccountNumber = string.Empty;
            Account.DatabaseID = null;
            Account.TrackingOnly = false;
            Account.Name = string.Empty;
        }

        public ThirdPartyAccount Account
        {
            get
            {
                return _Account;
            }
            set
            {
                _Account = value;
            }
        }
    }
}
