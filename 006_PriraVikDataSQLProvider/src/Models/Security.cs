/*
 * Provides the security identifiers for the batch sender feature: a constant GUID and a menu key
 * description.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Data.SQLProvider.Models
{
    public class Security
    {
        public const string GUID = "1c881606-2652-40f1-8c4a-7325498ef9f8";

        /// <summary>
        /// Each get builds a new SecuredKeyDescription whose key joins the prefix and suffix
        /// strings.
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription
                {
                    Key = "PriraVik.Desktop.Batch.Sender" + "_cd505569-fb24-4650-bc87-d4fc360d5e93",
                    Name = "Batch Address Checker"
                };
            }
        }
    }
}
