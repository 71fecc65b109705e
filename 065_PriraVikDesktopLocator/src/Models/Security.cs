/*
 * Exposes a fixed GUID string and a Menu property that builds a new SecuredKeyDescription with a
 * fixed key and name on every read.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Locator.Models
{
    public class Security
    {
        public const string GUID = "DE0D2F00-9019-4412-9F61-19B785D7D171";

        public static SecuredKeyDescription Menu
        {
            get { return new SecuredKeyDescription { Key = "Locator_92C4EED9-4D74-40E7-90E7-46C0E413ED1B", Name = "PriraVik Locator" }; }
        }
    }
}
