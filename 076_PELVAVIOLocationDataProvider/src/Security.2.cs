/*
 * Supplies the security entitlement key that identifies the location data provider, built from a
 * fixed GUID.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PELVAVIO.Location.DataProvider
{
    public class Security
    {
        public const string GUID = "FEF1262E-9528-408B-854E-B912A47264FD";

        #region Security Entitlements

        /// <summary>
        /// Secured Key Description for menu 
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                // Each read returns a new description whose key is the provider name joined to
                // GUID by an underscore.
                return new SecuredKeyDescription
                {
                    Key = "PELVAVIO.Location.DataProvider_" + GUID,
                    Name = "PELVAVIO.Location.DataProvider"
                };
            }
        }

        #endregion
    }
}
