/*
 * Order in which items print: top first or bottom first, with None as 0.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [System.Serializable]
    public enum PrintDirectionType
    {
        None,
        TopFirst,
        BottomFirst
    }
}
