/*
 * Defines string constants used as lookup keys, grouped by a shared prefix in their names. Because
 * they are const, each value is copied into any code compiled against it, so a changed value
 * reaches that code only once it is rebuilt. A key matches only by its exact text, so the value,
 * not the constant's name, is what has to stay stable.
 */
namespace PriraVik.Beacon.GUI.Models
{
    /// <summary>
    /// The class declares no instance members, so nothing needs creating: members are read through
    /// the type name, for example ConstantDataKeys.DEX_NAME.
    /// </summary>
    public class ConstantDataKeys
    {
        #region Constants

        public const string STAT14_RETURN_TRACKING_NUMBER = "STAT14_RETURN_TRACKING_NUMBER";
        public const string STAT14_RETURN_CODE = "STAT14_RETURN_CODE";
        public const string STAT14_AUTHORIZATION_NAME = "STAT14_AUTHORIZATION_NAME";
        public const string STAT_COMMENT = "STAT_COMMENT";
        public const string STAT68_DELIVERY_DATE = "STAT68_DELIVERY_DATE";
        /// <summary>
        /// The value shortens the name, reading STAT68_HAL_POSTAL rather than spelling out
        /// HOLD_AT_LOCATION.
        /// </summary>
        public const string STAT68_HOLD_AT_LOCATION_POSTAL = "STAT68_HAL_POSTAL";
        /// <summary>
        /// This value and URSA CODE, PUX COUNTRY CODE and PACKAGE CODE use spaces rather than
        /// underscores, so they cannot be rebuilt by swapping characters in the constant's name.
        /// </summary>
        public const string COMMITMENT_CODE = "COMMITMENT CODE";
        public const string URSA_CODE = "URSA CODE";
        public const string DEX_ROUTE_NUMBER = "DEX_ROUTE_NUMBER";
        public const string DEX_REFUSAL_CODE = "DEX_REFUSAL_CODE";
        public const string DEX_LOCATION_CODE = "DEX_LOCATION_CODE";
        public const string DEX_REATTEMPT_TIME = "DEX_REATTEMPT_TIME";
        public const string DEX_REATTEMPT_DATE = "DEX_REATTEMPT_DATE";
        /// <summary>
        /// The value says CONTACT_NAME, so a text search for DEX_NAME finds the constant but not
        /// the key it stands for.
        /// </summary>
        public const string DEX_NAME = "DEX_CONTACT_NAME";
        public const string DEX_ADDRESS = "DEX_ADDRESS";
        public const string DEX_Package_Location = "DEX_Package_Location";
        public const string DEX_Comments = "DEX_Comments";
        public const string DEX_SignedFlag = "DEX_SignedFlag";
        public const string DEX_PostalCode = "DEX_PostalCode";
        public const string DEX_ShipperName = "DEX_ShipperName ";
        public const string DEX_ReleaseNumber = "DEX_ReleaseNumber";
        public const string PUX_STOPTYPE = "PUX_STOP_TYPE";
        public const string PUX_DISPATCH_NUMBER = "PUX_DISPATCH_NUMBER";
        public const string PUX_DROP_BOX_NUMBER = "PUX_DROP_BOX_NUMBER";
        public const string PUX_COMMENT = "PUX_COMMENT";
        public const string PUX_DELIVERY_CITY = "PUX_DELIVERY_CITY";
        /// <summary>
        /// The value drops the PUX prefix and spells LABOUR, unlike the constant's name.
        /// </summary>
        public const string PUX_EXTRA_LABOR_HOURS = "EXTRA_LABOUR_HOURS";
        public const string PUX_PICKUP_ROUTE_NUMBER = "PUX_PICKUP_ROUTE_NUMBER";
        public const string PUX_COUNTRY_CODE = "PUX COUNTRY CODE";
        public const string PUX_ROUTED_FLAG = "PUX_ROUTED";
        public const string PUX_PACKAGE_TYPE = "PUX_PACKAGE_TYPE";
        public const string SERVICE_CODE = "SERVICE_CODE";
        /// <summary>
        /// This line declares two constants, and SPECIAL_HANDLING_CODES has the same text as
        /// SPECIAL_HANDLING further down.
        /// </summary>
        public const string PACKAGE_CODE = "PACKAGE CODE";        public const string SPECIAL_HANDLING_CODES = "SPECIAL_HANDLING_CODES";
        public const string CHARGEABLE_CODES = "CHARGEABLE_CODES";
        public const string POD_EDR_SIGNATURE_NUMBER = "POD_EDR_SIGNATURE_NUMBER";
        public const string POD_EDR_DELIVERY_ADDRESS = "POD_EDR_DELIVERY_ADDRESS";
        public const string POD_EDR_LINE_NUMBER = "POD_EDR_LINE_NUMBER";
        public const string POD_ROUTE_NUMBER = "POD_ROUTE_NUMBER";
        public const string POD_RECEIVED_NAME = "POD_RECIEVED_NAME";
        public const string POD_DELIVERY_LOCATION_TYPE = "POD_DELIVERY_LOCATION_TYPE";
        public const string PUP_DESTINATION_CITY = "PUP_DESTNATION_CITY";
        public const string PUP_DESTINATION_LOCATION = "PUP_DESTNATION_LOCATION_CODE";
        public const string PUP_DISPATCH_NUMBER = "PUP_DISPATCH_NUMBER";
        /// <summary>
        /// Either this constant or SPECIAL_HANDLING_CODES yields the identical key, so both reach
        /// the same entry.
        /// </summary>
        public const string SPECIAL_HANDLING = "SPECIAL_HANDLING_CODES";
        public const string HAL_COMMENT = "HAL_COMMENT";
        public const string HAL_SHIPPER_NAME = "HAL_SHIPPER_NAME";
        public const string HAL_RECIPIENT_NAME = "HAL_RECIPIENT_NAME";
        public const string HAL_RECIPIENT_TYPE = "HAL_RECIPIENT_TYPE";
        public const string HAL_RECIPIENT_PHONE_NUMBER = "HAL_RECIPIENT_PHONE_NUMBER";
        public const string CUSTOM_SCAN_DATE = "CUSTOM_SCAN_DATE";
        #endregion
    }
}
