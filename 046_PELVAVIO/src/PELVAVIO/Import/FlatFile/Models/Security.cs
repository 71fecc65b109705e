/*
 * Supplies the module's fixed identifier and a secured key description for its menu, whose key is
 * its Name text, an underscore and a fixed identifier; each read of Menu builds a new instance.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PELVAVIO.Import.FlatFile.Models
{
    public class Security
    {
        public const string GUID = "c763136b-db14-4a6e-902c-1923ab313254";
        public static SecuredKeyDescription Menu
        {
            get
            {
                var k = new SecuredKeyDescription()
                {
                    Key = "PELVAVIO.Import.FlatFile_" + "37e42d0e-6a48-4ace-aff4-5cfd22d3bfae",
                    Name = "PELVAVIO.Import.FlatFile"
                };
                return k;
            }
        }


    }
}
