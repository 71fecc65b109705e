using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// The secured item of the Batch Address Checker; its menu item uses this key.
    /// </summary>
    public class Security
    {
        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription sk = new SecuredKeyDescription();
                sk.Key = "BatchAddressChecker_1c881606-2652-40f1-8c4a-7325498ef9f8";
                sk.Name = "Batch Address Checker";
                return sk;
            }
        }
    }
}
