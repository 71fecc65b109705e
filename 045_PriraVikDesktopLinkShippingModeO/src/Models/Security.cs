using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.Models
{
    /// <summary>
    /// GUID is returned as ModuleUniqueGUID. Menu supplies the key that the bootstrapper registers
    /// for the module menu.
    /// </summary>
    public class Security
    {
        /// <summary>
        /// The unique GUID for the module.
        /// this is used to verify the module later
        /// </summary>
        public const string GUID = "fdc566f2-6b0f-4ac8-b0c0-b2ec590d9b0b";

        /// <summary>
        /// The Menu security key for the modules top level menu
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                // A new SecuredKeyDescription is built on every read, so callers never share an
                // instance.
                return new SecuredKeyDescription()
                {
                    Key = "PriraVik.Desktop.Link.ShippingModeOptimization_f2ef860a-afa2-49c0-992d-7fa78fe76171",
                    Name = "PriraVik.Desktop.Link.ShippingModeOptimization",
                };
            }
        }
    }
}
