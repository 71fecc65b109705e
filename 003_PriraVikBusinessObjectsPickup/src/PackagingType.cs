/*
 * Packaging names in alphabetical order, so PRIRAVIK_10KG_BOX is 0 and the default; YOUR_PACKAGING
 * is last.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum PackagingType
    {
        PRIRAVIK_10KG_BOX,
        PRIRAVIK_25KG_BOX,
        PRIRAVIK_BOX,
        PRIRAVIK_ENVELOPE,
        PRIRAVIK_EXTRA_LARGE_BOX,
        PRIRAVIK_LARGE_BOX,
        PRIRAVIK_MEDIUM_BOX,
        PRIRAVIK_PAK,
        PRIRAVIK_SMALL_BOX,
        PRIRAVIK_TUBE,
        YOUR_PACKAGING,
    }
}
