/*
 * Two request stages, Create then Confirm; Create is 0, the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum IPDRequestType
    {
        Create,
        Confirm
    }
}
