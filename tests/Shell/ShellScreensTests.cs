using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client;
using PriraVik.Desktop.Client.IntegrationWizard;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using Unity;
using Xunit;

namespace PriraVik.Tests.Shell
{
    /// <summary>
    /// The shell's own screens over the shell's registrations (the bootstrapper's), with views that
    /// only hold their view model.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ShellScreensTests
    {
        private class View : IConfigurationScreenPopupView, IBackupRestorePopupView, IYesNoMessageBoxPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>The Link engine of a loaded wizard integration: records each ProcessEvent call.</summary>
        private class Engine : RealProxy
        {
            public readonly List<object[]> Calls = new List<object[]>();
            public Engine() : base(typeof(IIntegrationWizardEngine)) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.Args);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        private static IUnityContainer Shell()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            foreach (string step in new[] { "RegisterServices", "RegisterSetupScreens" })
                typeof(Bootstrapper).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c });
            c.RegisterType<IConfigurationScreenPopupView, View>();
            c.RegisterType<IBackupRestorePopupView, View>();
            c.RegisterType<IYesNoMessageBoxPopupView, View>();
            return c;
        }

        [Fact]
        public void ControlPanelOpensTheChosenScreenAndToolboxRestoreIsTheRestoreScreen()
        {
            var c = Shell();
            var opened = new TaskCompletionSource<PopupViewModelBase>();
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => opened.TrySetResult(p), true);
            var panel = c.Resolve<ConfigurationScreenPopupViewModel>();

            panel.ClickCommand.Execute(panel.Items.Single(k => k.Name == "Toolbox\nRestore"));

            Assert.True(opened.Task.Wait(10000));
            Assert.True(Assert.IsType<RestoreViewModel>(opened.Task.Result).RestoreEnabled);
        }

        [Fact]
        public void DialogBoxQuestionGetsTheAnswerOfTheButtonPressed()
        {
            var c = Shell();
            var events = c.Resolve<IEventAggregator>();
            events.GetEvent<ShowDialogBox>().Subscribe(box =>
            {
                var dialog = new YesNoMessageBoxPopupViewModel(new View(), events, c, null, null) { GUID = box.MessageBoxID, Buttons = box.Buttons };
                dialog.StatusCommand.Execute("No");
            }, true);

            var answer = c.Resolve<IDialogBoxService>().Show(new DialogBox { Message = "Update Now?", Buttons = new DisplayedMessageButtons { Yes = true, No = true } });

            Assert.Equal(DialogBoxStatus.No, answer);
        }

        [Fact]
        public void ScreenFieldEventsReachTheLinkEngineAsFieldEvents()
        {
            var c = Shell();
            var engine = new Engine();
            c.Resolve<ISelectedIntegration>().IsWizard = true;
            c.RegisterInstance((IIntegrationWizardEngine)engine.GetTransparentProxy());
            c.Resolve<IntegrationWizardHandler>();
            System.GC.Collect();

            c.Resolve<IEventAggregator>().GetEvent<IntegrationFieldLostFocus>().Publish(new FieldEventArgs { AutomationID = "Zip", FieldValue = "38116" });

            var values = (Dictionary<string, object>)engine.Calls.Single()[1];
            Assert.Equal("FldEvt-8B4C4FD29A963EE8B8C91845", engine.Calls[0][0]);
            Assert.Equal("INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015", values["EventID"]);
            Assert.Equal("38116", values["Value"]);
            Assert.Contains(c.Resolve<IIntegrationWizardEventCollection>().Items, k => k.EventGUID == "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015");
        }
    }
}
