
/*
 * Internal class holding no state, with only an empty parameterless constructor.
 */
namespace PriraVik.BusinessObjects
{
    class TransactionStore
    {
        public TransactionStore()
        {
        }
    }
}
