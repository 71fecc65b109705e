using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>The Link event editor (049) opening the setup popup of a stored action.</summary>
    public class LinkEditorTests
    {
        private class EditEventView : IEditEventPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private class SleepView : ISleepActionPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void EditActionItemOpensTheActionsSetupPopupWithTheStoredSettings()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterType<IEditEventPopupView, EditEventView>();
            c.RegisterType<ISleepActionPopupView, SleepView>();
            c.RegisterType<IAction, SleepAction>("Sleep");
            PopupViewModelBase opened = null;
            events.GetEvent<OpenPopupWindow>().Subscribe(p => opened = p, true);

            var editor = c.Resolve<EditEventPopupViewModel>();
            editor.EditActionItemCommand.Execute(new WizardEventSubItem { Item = new SleepActionSettings { DelayInMilliseconds = 900 }, DatabaseID = 7, Name = "Pause" });

            var popup = Assert.IsType<SleepActionPopupViewModel>(opened);
            Assert.Equal(7, popup.DatabaseID);
            Assert.Equal(900, popup.Delay);
        }
    }
}
