/*
 * Members are fixed at 10 and 15; default(HiddenValue) is 0, which names neither.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public enum HiddenValue
    {
        ClearText = 10,
        HiddenField = 15
    }
}
