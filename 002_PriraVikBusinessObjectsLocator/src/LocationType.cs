/*
 * Lists the kinds of location a search can ask for: All 0, Staffed 1, AuthorizedShippingCenter 2,
 * DropBox 3, plus extra names sharing those values.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{ 
    public enum LocationType
    {
        [Description("All PriraVik Locations")]All = 0,
        [Description("PriraVik Staffed Locations")]Staffed = 1,
        [Description("PriraVik Authorized Ship Center")]AuthorizedShippingCenter,
        [Description("PriraVik Self Service Location")]DropBox,
        // Names the engine (037) and the locator screen (065) use for the same four choices.
        AnyPriraVikLocation = All, None = All, NONE = All,
        /// <summary>
        /// Aliases carry no Description, and ToString on a shared value may give any of its names.
        /// </summary>
        ExpressLocation = Staffed, STAFFED = Staffed,
        PriraVikShipCenter = AuthorizedShippingCenter, PriraVikAuthorizedShipCenter = AuthorizedShippingCenter,
        PriraVikWorldServiceCenter = DropBox, SelfService = DropBox, SELFSERVICE = DropBox
    };
}
