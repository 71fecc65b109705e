using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{ 
    public enum LocationType
    {
        /// <summary>
        /// Only All and Staffed have explicit values; AuthorizedShippingCenter follows as 2 and
        /// DropBox as 3.
        /// </summary>
        [Description("All PriraVik Locations")]All = 0,
        [Description("PriraVik Staffed Locations")]Staffed = 1,
        [Description("PriraVik Authorized Ship Center")]AuthorizedShippingCenter,
        [Description("PriraVik Self Service Location")]DropBox
    };
}
