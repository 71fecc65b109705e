/*
 * Contract with a single operation that updates the date of the record with the given ID.
 */
namespace PriraVik.Integration.Business.DataProviders
{
    public interface IUpdateDate
    {
        void UpdateDate(int id);
    }
}
