using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Tests.Infrastructure;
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

    /// <summary>A Link event saved in the event editor (049) and stored through 062.</summary>
    [Collection("Infrastructure settings folder")]
    public class LinkEventNameTests
    {
        private class EditEventView : IEditEventPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private readonly SettingsFolderFixture _folder;

        public LinkEventNameTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ASavedEventReopensWithItsNameAndSavesAgain()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.RegisterType<IEditEventPopupView, EditEventView>();
            c.RegisterInstance<IEditingEventType>(new EditingEventType());
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            var refused = new List<string>();
            c.Resolve<IEventAggregator>().GetEvent<DisplayMessageEvent>().Subscribe(m => refused.Add(m.Title), true);
            var editor = c.Resolve<EditEventPopupViewModel>();
            editor.IntegrationParentID = profile;
            editor.Description1 = "MyEvent";
            editor.SaveCommand.Execute(null);

            var reopened = c.Resolve<EditEventPopupViewModel>();
            reopened.EventID = editor.EventID;
            reopened.WindowState = PopupWindowState.Restored;
            reopened.SaveCommand.Execute(null);

            Assert.Equal("MyEvent", reopened.Description1);
            Assert.Empty(refused);
            Assert.Equal("MyEvent", c.Resolve<IIntegrationWizardEventProvider>().Get(editor.EventID.Value).Description);
        }
    }
}
