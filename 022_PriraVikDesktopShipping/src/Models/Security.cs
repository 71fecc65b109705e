using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The secured items of the Shipping module: its menu entry and the IPD port mappings screen.
    /// The menu registrations and the security registrations both read these.
    /// </summary>
    public class Security
    {
        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription sk = new SecuredKeyDescription();
                sk.Key = "Shipping_8528EDD3-C5AE-4EB3-A7F7-6FE67A8232F8";
                sk.Name = "Shipping";
                return sk;
            }
        }

        public static SecuredKeyDescription IPDPortMenu
        {
            get
            {
                SecuredKeyDescription sk = new SecuredKeyDescription();
                sk.Key = "IPDPortMappings_A0E44E21-9614-4116-93BF-9879FE997BB9";
                sk.Name = "IPD Port Mappings";
                return sk;
            }
        }
    }
}
