using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Tests.Data;
using Microsoft.Practices.Prism.Events;
using Unity;
using Xunit;

namespace PriraVik.Tests.Databases
{
    /// <summary>
    /// The Databases module's freight line item screen over 006's providers on a
    /// local database file, and the FSMS transaction model.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class FreightLineItemAndTransactionTests
    {
        private class PlainView : ILTLLineItemsView, IPurgeDatabasePopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private static IUnityContainer Container()
        {
            LocalDatabase.Create();
            var container = LocalDatabase.Container();
            container.RegisterType<IDimensionProvider, PriraVik.Data.SQLProvider.DimensionProvider>();
            container.RegisterType<IFreightLineItemsProvider, PriraVik.Data.SQLProvider.LTLItemsProvider>();
            container.RegisterInstance<ILTLLineItemsView>(new PlainView());
            container.RegisterInstance<IPurgeDatabasePopupView>(new PlainView());
            return container;
        }

        [Fact]
        public void FreightLineItemPurgeClearsLineItemsAndKeepsBoxes()
        {
            var container = Container();
            var boxes = container.Resolve<IDimensionProvider>();
            var lines = container.Resolve<IFreightLineItemsProvider>();
            boxes.Insert(new DimensionItem { ID = "Small box", Length = 10, Width = 10, Height = 10 }, null, null);
            lines.Insert(new PriraVikFreightLineItem { Name = "Pallet" }, null, null);
            var screen = container.Resolve<LTLLineItemsViewModel>();
            ServiceJobsConfiguration.ServiceJobsConfigurationTests.WaitFor(() => !screen.LoadingDatabase);

            PurgeDatabasePopupViewModel popup = null;
            container.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => popup = (PurgeDatabasePopupViewModel)p, true);
            screen.PurgeCommand.Execute(null);
            popup.ConfirmText = "CONFIRM";
            popup.OkayCommand.Execute(null);
            ServiceJobsConfiguration.ServiceJobsConfigurationTests.WaitFor(() => lines.Get(null, new List<int>(), true).Count == 0);

            Assert.Empty(lines.Get(null, new List<int>(), true));
            Assert.Single(boxes.Get(null, new List<int>(), true));
        }

        [Fact]
        public void ModifyFieldAddsAFieldNotYetPresent()
        {
            var transaction = new FSMSTransaction();
            transaction.ModifyField(1, 0, "020");
            Assert.Equal("020", transaction.getField(1, 0).Value);
        }
    }
}
