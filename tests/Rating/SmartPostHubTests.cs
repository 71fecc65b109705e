using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.ViewModels;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Rating
{
    public class SmartPostHubTests
    {
        /// <summary>A UI thread as WPF's dispatcher has it: posted work runs when the thread turns to it.</summary>
        private sealed class QueuedUiThread : SynchronizationContext
        {
            public readonly BlockingCollection<KeyValuePair<SendOrPostCallback, object>> Queue = new BlockingCollection<KeyValuePair<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state) { Queue.Add(new KeyValuePair<SendOrPostCallback, object>(d, state)); }
        }

        /// <summary>
        /// The rates screen opens the popup and hands it the shipment's hub "55"; the hub list
        /// holds "5531" first. The popup shows hub 55.
        /// </summary>
        [Fact]
        public void ThePopupSelectsTheSavedHubNotOneWhoseIdStartsWithIt()
        {
            var c = new UnityContainer();
            c.RegisterInstance(Stand<ISmartPostHubProvider>.Of(m => m.MethodName == "Get" && m.ArgCount == 0
                ? new List<SmartPostHub> { new SmartPostHub { HubID = 5531, HubName = "Memphis" }, new SmartPostHub { HubID = 55, HubName = "Boston" } } : null));
            var ui = new QueuedUiThread();
            SynchronizationContext before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            SmartPostDetailPopupViewModel vm;
            try { vm = new SmartPostDetailPopupViewModel(null, new EventAggregator(), c, null, Stand<IUserSecurityPermissions>.Of()); }
            finally { SynchronizationContext.SetSynchronizationContext(before); }
            vm.SmartPost = new SmartPostLite { HubID = "55" };

            KeyValuePair<SendOrPostCallback, object> loaded;
            Assert.True(ui.Queue.TryTake(out loaded, 30000));
            loaded.Key(loaded.Value);

            Assert.Equal("55-Boston", vm.SelectedHub);
        }
    }
}
