/*
 * Security identifiers for this module: a constant GUID string and a Menu key description with a
 * fixed key and name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ModuleCatalogCleaner.Models
{
    public class Security
    {
        public const string GUID = "157e9925-63f0-447c-895a-57c881f32e01";

        /// <summary>
        /// Builds a new SecuredKeyDescription on every read.
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "PriraVik.Desktop.ModuleCatalogCleaner_65179c9a-c1e6-4c69-8c18-3a0cef9ba196",
                    Name = "PriraVik.Desktop.ModuleCatalogCleaner"
                };
            }
        }
    }
}
