using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Integration.GUI;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.ReturnTechnology.Batch;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.ReturnsTechnologyBatch
{
    public class ReturnsTechnologyBatchTests
    {
        class View : Desktop.Integration.GUI.Views.IIntegrationMainPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void EditOnTheReturnsTechnologyScreenOffersItsBatchType()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterInstance<Desktop.Integration.GUI.Views.IIntegrationMainPopupView>(new View());
            c.RegisterInstance<IIntegrationService>(new IntegrationService());
            c.RegisterInstance<ISettingsContext>(null);
            var events = c.Resolve<IEventAggregator>();
            IntegrationMainPopupViewModel editor = null;
            events.GetEvent<OpenPopupWindow>().Subscribe(p => editor = (IntegrationMainPopupViewModel)p, true);
            BatchReg.RegisterBatch(c);
            // The module's container keeps the handler; the event holds it weakly.
            var handler = new HandleBatchEdit(events, c);

            // 110's Edit asks for the batches of its grouping.
            var payload = new EditBatchPayload();
            payload.AllowedGroupingIDs.Add("RT_C991E2D");
            events.GetEvent<EditBatchesByGroupingIDEvent>().Publish(payload);
            System.GC.KeepAlive(handler);

            Assert.Equal("ReturnTech-9FE4-360163C3B46D", editor.MappingOptions.Single().IntegrationGUID);
        }
    }
}
