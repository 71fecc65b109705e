/*
 * Holds a constant identifier and builds the menu key description used with the client security
 * infrastructure.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Shipping.WebServices.Labels.Models
{
    public class Security
    {
        public const string GUID = "2f14a94d-4b72-491e-9351-8f2129f5fa66";

        #region ModuleKeys

        /// <summary>
        /// gets the menu key generated
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                // Each read builds a new SecuredKeyDescription, so a caller that changes Key or
                // Name never affects later reads.
                SecuredKeyDescription skd = new SecuredKeyDescription();
                skd.Key = $"PriraVik.Shipping.WebServices.Labels_3157ae03-b14d-40ef-8353-9cce75ed5da9";
                skd.Name = "PriraVik.Shipping.WebServices.Labels";
                return skd;
            }
        }

        #endregion

    }
}
