/*
 * Holds fixed identifiers for this module: a GUID constant and a Menu descriptor whose key joins
 * the module name with a GUID. A new descriptor is built on each read.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.EULA.GUI.Models
{
    public class Security
    {
        public const string GUID = @"a9f4608e-062e-483b-afe3-fbd2e978afff";
        public static SecuredKeyDescription Menu
        {
            get
            {
                var i = new SecuredKeyDescription();
                i.Key = "PriraVik.Desktop.EULA.GUI_01a57c76-a565-403b-b0b5-e4bfaa92ae5f";
                i.Name = "PriraVik.Desktop.EULA.GUI";
                return i;
            }
        }
    }
}
