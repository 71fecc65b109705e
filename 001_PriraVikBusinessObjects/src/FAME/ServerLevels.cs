/*
 * No member is 0, so an unset value matches no name; OnPrem jumps to 42.
 */
namespace PriraVik.BusinessObjects.FAME
{
    public enum ServerLevels
    {
        L1 = 1,
        L2 = 2,
        L3 = 3,
        L4 = 4,
        L5 = 5,
        L6 = 6,
        Production = 7,
        Custom = 8,
        OnPrem = 42
    }
}
