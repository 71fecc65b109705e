/*
 * Declares the reporting service contract: an asynchronous post of daily activities that returns
 * success, and receiving a file by path at a given Levels value, which returns a flag.
 */
using PriraVik.Reporting.Service.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Threading.Tasks;


#pragma warning disable CA1416
#pragma warning disable CA1031
#pragma warning disable CS1591
#pragma warning disable IDE1006 // Naming Styles

namespace PriraVik.Reporting.Service
{
    public interface IReportingService
    {
        Task<bool> PostDailyActivities();
        bool ReceiveFile(string fileSpec, PriraVik.Reporting.Service.BusinessObjects.Levels level);
    }
}
