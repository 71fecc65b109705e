/*
 * Security constants: a fixed GUID string, and a Menu property that builds a new key description
 * on every read from the module's name, an underscore and a fixed identifier.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Beacon.GUI.Models
{
    public class Security
    {
        public const string GUID = "41f3ad77-e39a-49dc-a5ea-d7a2831328c5";

        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription kv = new SecuredKeyDescription();

                kv.Key = "PriraVik.Beacon.GUI" + "_" + "f278bd25-c314-4ce9-88df-96a31c87e1c8";

                kv.Name = "PriraVik.Beacon.GUI";

                return kv;
            }
        }
    }
}
