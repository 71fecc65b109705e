using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Tests.Data;
using ToolboxCoreDatabase.ViewModels;
using ToolboxCoreDatabase.Views;
using Unity;
using Unity.Resolution;
using Xunit;

namespace PriraVik.Tests.DataSources
{
    /// <summary>The Toolbox database source's setup popup (155), saving into the local database.</summary>
    [Collection("Infrastructure settings folder")]
    public class ToolboxConnectionSetupTests
    {
        private class PlainView : IConfigureDatabasePopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void AFailedUpdateIsShownAndThePopupStaysOpen()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<IProviderSourceProvider, PriraVik.Data.SQLProvider.ProviderSourceProvider>();
            var popup = c.Resolve<ConfigureDatabasePopupViewModel>(new DependencyOverride<IConfigureDatabasePopupView>(new PlainView()));
            // The source being edited is no longer stored, so its update fails.
            popup.SetProvider(new ProviderSource { DatabaseID = 4711 });
            popup.WindowState = PopupWindowState.Open;
            var shown = new ManualResetEventSlim();
            var closed = new ManualResetEventSlim();
            c.Resolve<IEventAggregator>().GetEvent<DisplayMessageEvent>().Subscribe(m => shown.Set(), true);
            popup.PropertyChanged += (s, e) => { if (e.PropertyName == "WindowState") closed.Set(); };

            popup.AddCommand.Execute(null);

            Assert.True(WaitHandle.WaitAny(new[] { shown.WaitHandle, closed.WaitHandle }, 10000) == 0);
            Assert.Equal(PopupWindowState.Open, popup.WindowState);
        }
    }
}
