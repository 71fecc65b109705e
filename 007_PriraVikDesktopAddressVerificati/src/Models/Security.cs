using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.AddressVerification.Models
{
    /// <summary>
    /// The secured item of the Address Checker module; both of its menu entries use this key.
    /// </summary>
    public class Security
    {
        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription sk = new SecuredKeyDescription();
                sk.Key = "AddressChecker_909C8E9B-9E2F-4FD4-88E1-87E861725208";
                sk.Name = "Address Checker";
                return sk;
            }
        }
    }
}
