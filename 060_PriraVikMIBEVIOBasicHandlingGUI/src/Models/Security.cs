/*
 * Provides this module's fixed identifiers: a GUID string constant and a Menu property that builds
 * a new SecuredKeyDescription, with a key and a name, on every read.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    public class Security
    {
        public const string GUID = "21cec3b8-5a9e-4a68-92a9-89263ad76c9f";

        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription { Key = "PriraVik.MIBEVIO.BasicHandling.GUI_75232010-d069-4522-80f0-4df127d93bac", Name = "PriraVik.MIBEVIO.BasicHandling.GUI" };
            }
        }
    }
}
