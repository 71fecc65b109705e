/*
 * Declares a watch list that adds shipments by tracking and account number, removes them by
 * tracking number alone, and is refreshed through UpdateList.
 */
using System.Net.NetworkInformation;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Modularity;

namespace PriraVik.BusinessObjects.Tracking
{
    public interface IWatchList
    {
        void AddShipment(string TrackingNumber, string AccountNumber);
        void DeleteShipment(string TrackingNumber);
        void UpdateList();
    }
}
