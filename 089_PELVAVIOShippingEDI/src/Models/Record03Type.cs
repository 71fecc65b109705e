namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// Record03 has (4) types; S=Sender, R=Recipient, C=Consignee, and D=Actual Delivery
    /// </summary>
    public enum Record03Type
    {
        S = 10,
        R = 20,
        C = 30,
        D = 40
    }

}
