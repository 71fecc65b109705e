/*
 * Supplies the module's security identifiers: a GUID constant, and a Menu property that builds a
 * new SecuredKeyDescription, pairing a fixed key with a display name, on every read.
 */
using PriraVik.Client.Infrastructure.Security;
using Unity;

namespace PriraVik.Desktop.ReturnTechnology.Batch
{
    public class Security
    {
        public const string GUID = "RT-2652-40f1-8c4a-7325498ef9f8";

        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription k = new SecuredKeyDescription();

                k.Key = "PriraVik.Desktop.ReturnTechnology.Batch_cd505569-fb24-4650-bc87-d4fc360d5e93";

                k.Name = "Batch Address Checker";

                return k;
            }
        }
    }
}
