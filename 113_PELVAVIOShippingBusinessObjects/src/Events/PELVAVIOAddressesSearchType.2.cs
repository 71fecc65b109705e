/*
 * Comparison modes for address searches, with values stepping by ten from Equals = 10.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public enum PELVAVIOAddressesSearchType
    {
        Equals =10,
        Like = 20,
        NotEqual = 30,
        StartsWith = 40,
        EndsWith = 50
    }

    
}
