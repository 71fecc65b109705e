/*
 * Holds the module's GUID and builds the secured-key description for its menu entry, which the
 * bootstrapper registers as a secured module item.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Restart.Models
{
    public class Security
    {
        public const string GUID = "1bb18112-9b13-4b19-bd9f-02873c65345c";

        /// <summary>
        /// Each get returns a new instance with the same key and name.
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription
                {
                    Key = "PriraVik.Desktop.Restart_4964fc68-d5b9-43f8-964c-b70b61ec6cd1",
                    Name = "PriraVik.Desktop.Restart"
                };
            }
        }
    }
}
