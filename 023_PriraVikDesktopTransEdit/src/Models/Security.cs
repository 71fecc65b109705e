/*
 * Supplies the secured-key description for the Trans Edit menu, keyed by "TransEdit_" followed by
 * the GUID constant.
 */
using PriraVik.Client.Infrastructure.Security;
namespace PriraVik.Desktop.TransEdit.Models
{
    public class Security
    {
        public const string GUID = "F89BD0AB-1A65-4BCE-9EB9-E17566009578";
        public static SecuredKeyDescription Menu
        {
            get
            {
                // A new instance is built on every read.
                SecuredKeyDescription key = new SecuredKeyDescription();
                key.Key = "TransEdit_" + GUID;
                key.Name = "Trans Edit";
                return key;
            }
        }
    }
}
