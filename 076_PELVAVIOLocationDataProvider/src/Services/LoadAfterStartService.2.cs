/*
 * Implements ILoadItemsAfterStart with fields for a Unity container, a Prism event aggregator, a
 * logger and an array of SettingItem values. The parameterless constructor assigns none of them,
 * so all four start out null.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Client.Infrastructure.Settings;
using System.Windows;
using System.Windows.Threading;
using PELVAVIO.Location.DataProvider.Events;
using PELVAVIO.Location.DataProvider.Resources;

namespace PELVAVIO.Location.DataProvider.Services
{
    public class LoadAfterStartService : ILoadItemsAfterStart
    {
        private Microsoft.Practices.Unity.IUnityContainer _Container;
        private Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private SettingItem[] _Items;

        public LoadAfterStartService()
        { }
    }
}
