/*
 * LTL payer roles: None 0, Shipper 1, Consignee 2, BillTo 3.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIO_LTLPayorRoleType
    {
        None,
        Shipper,
        Consignee,
        BillTo

    }
}
