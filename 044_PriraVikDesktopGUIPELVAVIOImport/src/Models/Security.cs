/*
 * Security identifiers for the module: a constant GUID and a Menu property that returns a new
 * SecuredKeyDescription on each read, filled with a fixed key string and the module's namespace
 * name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Models
{
    public class Security
    {
        public const string GUID = "13b4d5e2-c3e1-4bc0-a6db-617d6f203658";

        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription description = new SecuredKeyDescription();
                description.Key = "PriraVik.Desktop.GUI.PELVAVIO.Import_597a20d6-3e32-4440-afaf-c477b226c3c1";
                description.Name = "PriraVik.Desktop.GUI.PELVAVIO.Import";
                return description;
            }
        }
    }
}
