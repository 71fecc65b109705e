using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The types of drop off options supported by the application
    /// </summary>
    public enum DropOffTypes
    {
        /// <summary>
        /// None is 0 and is the only member without a web-service string. Its label has the letter
        /// "S" while the others use their own letters.
        /// </summary>
        [DropDownDisplay("S - Select" ), Description("Select")]
        None,
        [DropDownDisplay("B - Business Service Center"), Description("Business Service Center"), WebServicesTranslation("BUSINESS_SERVICE_CENTER")]
        BusinessServiceCenter,
        [DropDownDisplay("D - Drop Box"), Description("Drop Box"), WebServicesTranslation("DROP_BOX" )]
        DropBox,
        [DropDownDisplay("P - Regular Pickup" ), Description("Regular Pickup" ), WebServicesTranslation("REGULAR_PICKUP" )]
        RegularPickup,
        /// <summary>
        /// The label reads "Request Pickup", but the name and web-service string are
        /// REQUEST_COURIER.
        /// </summary>
        [DropDownDisplay("C - Request Pickup"), Description("Request Pickup"), WebServicesTranslation("REQUEST_COURIER" )]
        REQUEST_COURIER,
        [DropDownDisplay("F - PriraVik Location" ), Description("PriraVik Location" ), WebServicesTranslation("STATION" )]
        STATION,

        // Names that the rates screen (021) uses.
        ScheduleOnNextTransaction,
        // Names that the Basic User Profile screen (060) uses.
        [DropDownDisplay("P - Regular Pickup" ), Description("Regular Pickup" ), WebServicesTranslation("REGULAR_PICKUP" )]
        REGULAR_PICKUP = RegularPickup,
    }
}
