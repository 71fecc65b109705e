/*
 * Contract with a single operation that saves an EODExport record.
 */
namespace PriraVik.Integration.Business.Services
{
    public interface IEODQueue
    {
        void SaveData(EODExport data);
    }
}
