/*
 * Physical packaging kinds spelled as full words in alphabetical order, so BAG is 0; there is no
 * NONE member, so an unset value reads as BAG.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum PhysicalPackagingType
    {
        BAG,
        BARREL,
        BASKET,
        BOX,
        BUCKET,
        BUNDLE,
        CAGE,
        CARTON,
        CASE,
        CHEST,
        CONTAINER,
        CRATE,
        CYLINDER,
        DRUM,
        ENVELOPE,
        HAMPER,
        OTHER,
        PACKAGE,
        PAIL,
        PALLET,
        PARCEL,
        PIECE,
        REEL,
        ROLL,
        SACK,
        SHRINK_WRAPPED,
        SKID,
        TANK,
        TOTE_BIN,
        TUBE,
        UNIT,
    }
}
