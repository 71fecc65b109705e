/*
 * Contract for a single method that returns a transaction as a string.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public interface ICustomTaggedTransactionImplementation
    {
        string GetTransaction();
    }
    
}
