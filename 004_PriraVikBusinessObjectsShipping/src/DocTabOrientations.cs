/*
 * Doc-tab positions Bottom (0) and Top (1). Their codes, "3" and "4", do not follow the values.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum DocTabOrientations
    {
        [FSMSEnumValue("3")]
        Bottom,
        [FSMSEnumValue("4")]
        Top
    }
}
