using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Services;
using Unity;
using Xunit;
using LocalDatabase = PriraVik.Tests.Data.LocalDatabase;

namespace PriraVik.Tests.Enums
{
    /// <summary>
    /// Values set under a name the first commit's enum lacked now meet the code that reads the
    /// first commit's name.
    /// </summary>
    public class EnumAliasTests
    {
        private class PlainView : IYesNoMessageBoxPopupView, IDialogSelectionMadeLogicPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>
        /// The settings editor saves at the context's level for this machine; the rates module
        /// (021) reads its test environment at its own level, ApplicationLevelSettings, through
        /// 006's provider.
        /// </summary>
        [Fact]
        public void ModuleSettingSavedByTheEditorIsReadAtTheModulesOwnLevel()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<ISettingsProvider, PriraVik.Data.SQLProvider.SettingsProvider>();
            c.RegisterType<ISettingsCollection, FSQSettings>(SettingsName.Name);
            var editor = c.Resolve<FSQSettings>();
            editor.GetSettingItem(FSQSettings.Key_TestEnvironment).Value = "L3_Testing";
            var context = new SettingsContext();
            editor.Save(context.ImplementationLevel, context.MachineName);

            var events = c.Resolve<IEventAggregator>();
            string environment = null;
            events.GetEvent<ReloadSettingsEvent>().Subscribe(s => environment = s);
            // The module's container keeps the service; the events hold it weakly.
            var service = new FSQService(events, c, c.Resolve<ILogger>());
            events.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Publish("");
            System.GC.KeepAlive(service);

            Assert.Equal("L3_Testing", environment);
        }

        /// <summary>
        /// The dialog's Ok button reaches a caller that waits for OK, and the link step that
        /// checks a dialog's answer offers each answer once.
        /// </summary>
        [Fact]
        public void DialogAnswerReachesItsCaller()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            events.GetEvent<ShowDialogBox>().Subscribe(box =>
            {
                var dialog = new YesNoMessageBoxPopupViewModel(new PlainView(), events, c, c.Resolve<ILogger>(), null) { GUID = box.MessageBoxID };
                dialog.StatusCommand.Execute("Ok");
            });
            var question = new DialogBox { Title = "Restart?", Message = "Restart now?" };
            question.Buttons.Ok = true;

            Assert.True(new DialogBoxService(events, c).Show(question) == DialogBoxStatus.OK);

            var check = new DialogSelectionMadeLogicPopupViewModel(new PlainView(), events, c, c.Resolve<ILogger>(), null);
            Assert.Equal(check.Actions.Distinct().Count(), check.Actions.Count);
            Assert.Contains(DialogBoxStatus.Yes, check.Actions);
        }
    }
}
