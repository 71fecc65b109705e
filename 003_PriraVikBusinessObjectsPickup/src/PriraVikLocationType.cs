/*
 * Kinds of PriraVik facility listed alphabetically, so PRIRAVIK_AUTHORIZED_SHIP_CENTER is 0 and
 * the default value of an unset field.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum PriraVikLocationType
    {
        PRIRAVIK_AUTHORIZED_SHIP_CENTER,
        PRIRAVIK_EXPRESS_STATION,
        PRIRAVIK_FACILITY,
        PRIRAVIK_FREIGHT_SERVICE_CENTER,
        PRIRAVIK_GROUND_TERMINAL,
        PRIRAVIK_HOME_DELIVERY_STATION,
        PRIRAVIK_OFFICE,
        PRIRAVIK_SELF_SERVICE_LOCATION,
        PRIRAVIK_SHIPSITE,
        PRIRAVIK_SMART_POST_HUB,
    }
}
