using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Popups
{
    /// <summary>
    /// A popup's view takes it in ViewModelBase's constructor, before the popup's own constructor
    /// fills its fields (Execution Path's path goes straight to its field); the shell sets it Open.
    /// </summary>
    public class PopupShowTests
    {
        class View : Desktop.Client.Views.IExecutionPathPopupView, Desktop.Client.Views.IDataSourceTableMapperPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void APopupTheShellOpensShowsWhatItsConstructorLoaded()
        {
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterInstance<Desktop.Client.Views.IExecutionPathPopupView>(new View());
            var popup = c.Resolve<ExecutionPathPopupViewModel>();
            var shown = new List<string>();
            // As a binding does: it reads its property again when that name or every name ("") is announced.
            popup.PropertyChanged += (s, e) => { if (e.PropertyName == "" || e.PropertyName == "ExampleBindableProperty") shown.Add(popup.ExampleBindableProperty); };
            popup.WindowState = PopupWindowState.Open;
            Assert.Equal(new[] { typeof(ExecutionPathPopupViewModel).Assembly.Location }, shown);
        }
        /// <summary>
        /// The data source mapper lists the global connections and the signed-in user's own, not
        /// another user's.
        /// </summary>
        [Fact]
        public void TheDataSourceMapperListsTheUsersOwnConnections()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterInstance<Desktop.Client.Views.IDataSourceTableMapperPopupView>(new View());
            c.RegisterType<IProviderSourceProvider, PriraVik.Data.SQLProvider.ProviderSourceProvider>();
            c.RegisterType<IDataSourceProviderService, DataSourceProviderServices>();
            c.RegisterInstance<IUser>(new User { UserName = "clerk", UserId = 7, IsAuthenticated = true, Groups = new List<Group>() });
            var sources = c.Resolve<IProviderSourceProvider>();
            sources.Insert(new ProviderSource { Name = "global", ProviderType = "T", XML = "<x/>".ToCharArray() });
            sources.Insert(new ProviderSource { Name = "own", ProviderType = "T", XML = "<x/>".ToCharArray(), UserID = 7 });
            sources.Insert(new ProviderSource { Name = "other", ProviderType = "T", XML = "<x/>".ToCharArray(), UserID = 8 });

            var popup = c.Resolve<DataSourceTableMapperPopupViewModel>();

            Assert.Equal(new[] { "global", "own" }, popup.Sources.Select(k => k.Name));
        }
    }
}
