using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{
    /// <summary>
    /// None is 0, so a request that never sets this asks for no redirect.
    /// </summary>
    public enum RedirectToHoldLocationType
    {
        [Description("None")]None = 0,
        [Description("PriraVik Express")]EXPRESS,
        [Description("PriraVik Ground")]GROUND,
        [Description("PriraVik Ground Home Delivery")]HOMEDELIVERY,
        // Names the engine (037) and the locator screen (065) use for the same choices.
        NONE = None, Express = EXPRESS, Ground = GROUND, Home = HOMEDELIVERY
    };
}
