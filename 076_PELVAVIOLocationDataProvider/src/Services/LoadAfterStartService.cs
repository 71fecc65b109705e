/*
 * Declares a post-start loader implementing ILoadItemsAfterStart, with slots for a Unity
 * container, an event aggregator, a logger and settings items; its only member with a body is an
 * empty parameterless constructor.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Location.DataProvider.Services
{
    public class LoadAfterStartService : ILoadItemsAfterStart
    {
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        private ILogger _Logger;
        private SettingItem[] _Items;
        public LoadAfterStartService()
        {
        }
    }
}
