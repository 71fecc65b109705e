/*
 * Supplies the module GUID and the secured menu key. Each read of Menu builds a new
 * SecuredKeyDescription that pairs that key with the module name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.File.Translator.Models
{
    public class Security
    {
        public const string GUID = "0d6711d1-66a9-4994-81d8-0455bbddec18";
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription() { Key = "PriraVik.Desktop.File.Translator_942ab10f-cea6-4765-ae43-04ecf66c88fa", Name = ModuleName.Name };
            }
        }
    }
}
