/*
 * Holds the module identifier returned by MappingGUIModule and the secured menu key; Menu builds a
 * fresh SecuredKeyDescription on every read, so changing one copy never affects later reads.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Mapping.Models
{
    public class Security
    {
        public const string GUID = "ad59c6a9-41ec-48bf-8dc7-37b9ed77a45f";

        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription sk = new SecuredKeyDescription();
                sk.Key = "TemplateExample_2518e36b-837f-4958-af98-e46fd88be657";
                sk.Name = "TemplateExample";

                return sk;
            }
        }
    }
}
