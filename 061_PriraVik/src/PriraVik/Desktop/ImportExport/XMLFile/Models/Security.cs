/*
 * Exposes a constant GUID string and a menu security key description. Each read of Menu returns a
 * new SecuredKeyDescription with fixed Key and Name values.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ImportExport.XMLFile.Models
{
    public class Security
    {
        public const string GUID = "XMLFile-db14-4a6e-902c-1923ab313254";

        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription() { Key = "XMLFile_37e42d0e-6a48-4ace-aff4-5cfd22d3bfae", Name = "XMLFile" };
            }
        }
    } 
}
