using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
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
        class View : Desktop.Client.Views.IExecutionPathPopupView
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
    }
}
