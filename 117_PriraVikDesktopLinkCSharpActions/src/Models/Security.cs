/*
 * Holds the security identifiers for this module: a GUID constant and the secured menu key
 * description.
 */
namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    public class Security
    {
        public const string GUID = "1e44e1eb-c8a0-4cc2-b1df-75bf2a012219";

        /// <summary>
        /// A new SecuredKeyDescription is built on each read, so callers get separate objects with
        /// the same Key and Name.
        /// </summary>
        public static PriraVik.Client.Infrastructure.Security.SecuredKeyDescription Menu
        {
            get
            {
                return new PriraVik.Client.Infrastructure.Security.SecuredKeyDescription
                {
                    Key = "PriraVik.Desktop.Link.CSharpActions_f2e73068-1a46-40a3-a7e4-1f44389adde1",
                    Name = "PriraVik.Desktop.Link.CSharpActions"
                };
            }
        }
    }
}
