/*
 * Defines two string keys for customer ID and UUID extended items.
 */
namespace PriraVik.Desktop.LargeBatch
{
    public static class SenderExtendedItems
    {
        public const string SALM_CUSTOMERID = "SALM_CUSTID_20211007";
        public const string SALM_UUID = "SALM_UUID_20211007";
    }
}
