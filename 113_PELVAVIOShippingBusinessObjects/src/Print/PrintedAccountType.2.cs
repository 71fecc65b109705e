/*
 * Which account is printed. Both equals Sender plus Receiver numerically (1 + 2 = 3).
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [System.Serializable]
    public enum PrintedAccountType
    {
        None = 0,
        Sender = 1,
        Receiver = 2,
        Both = 3
    }
}
