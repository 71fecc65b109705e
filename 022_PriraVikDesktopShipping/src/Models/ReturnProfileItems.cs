using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The profile group of the shipping screen's Returns tab. The screen reads no return-only
    /// key, so the group holds no items of its own.
    /// </summary>
    public class ReturnProfileItems : ModuleProfileItemsBase
    {
        public ReturnProfileItems()
        {
            ModuleName = "Returns";
        }
    }
}
