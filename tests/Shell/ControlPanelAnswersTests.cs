using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.RepositoryBuilder.Services;
using PriraVik.Desktop.RepositoryBuilder.ViewModels;
using PriraVik.Desktop.RepositoryBuilder.Views;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Shell
{
    /// <summary>
    /// The Control Panel's password and menu-option items over the shell's registrations and 006's
    /// settings provider, and the answers the callers of the dialog box act on.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ControlPanelAnswersTests
    {
        private class View : IConfigurationScreenPopupView, IUserPasswordPopupView, ISettingEditItemPopupView, IRepositoryBuilderView,
            ISelectRepositoryPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private static IUnityContainer Shell()
        {
            LocalDatabase.Create();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            foreach (string step in new[] { "RegisterServices", "RegisterSetupScreens" })
                typeof(Bootstrapper).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c });
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterType<ISettingsProvider, PriraVik.Data.SQLProvider.SettingsProvider>();
            foreach (Type view in typeof(View).GetInterfaces().Where(k => k != typeof(IView)))
                c.RegisterType(view, typeof(View));
            return c;
        }

        /// <summary>The user answers every dialog box with the given button, which it must offer.</summary>
        private static void Answer(IUnityContainer c, DialogBoxStatus button, Func<DisplayedMessageButtons, bool> offered)
        {
            var events = c.Resolve<IEventAggregator>();
            events.GetEvent<ShowDialogBox>().Subscribe(box =>
            {
                Assert.True(offered(box.Buttons));
                events.GetEvent<DialogBoxEvent>().Publish(new DialogBoxPayload { MessageBoxID = box.MessageBoxID, Status = button });
            }, true);
        }

        [Fact]
        public void ConfigurationPasswordOpensTheEditorOfThePasswordThePanelChecks()
        {
            var c = Shell();
            var opened = new TaskCompletionSource<PopupViewModelBase>();
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => opened.TrySetResult(p), true);
            var panel = c.Resolve<ConfigurationScreenPopupViewModel>();

            panel.ClickCommand.Execute(panel.Items.Single(k => k.Name == "Configuration\nPassword"));

            Assert.True(opened.Task.Wait(10000));
            Assert.IsType<UserPasswordPopupViewModel>(opened.Task.Result);
        }

        [Fact]
        public void MenuOptionsSavedByTheSettingsEditorShowAllItems()
        {
            var c = Shell();
            var saved = new TaskCompletionSource<string>();
            c.Resolve<IEventAggregator>().GetEvent<SettingsSaved>().Subscribe(s => saved.TrySetResult(s), true);
            var editor = c.Resolve<SettingEditItemPopupViewModel>();
            editor.SettingItem = c.Resolve<ISettingsCollection>("Configuration Menu Options");
            editor.SettingItem.Values.Single().Value = SettingsDisplayTypes.advanced.ToString();

            editor.SaveCommand.Execute(null);

            Assert.True(saved.Task.Wait(10000));
            Assert.False(c.Resolve<ConfigurationScreenPopupViewModel>().BasicVisible);
        }

        [Fact]
        public void RepositoryBuilderRemoveDeletesTheModuleFolderOnYes()
        {
            var c = Shell();
            string root = Path.Combine(Paths.SettingsPath, "Repository" + Guid.NewGuid().ToString("N"));
            // As the module registers its settings and the settings editor saves the repository path.
            c.RegisterType<ISettingsCollection, YourSettings>("Repository Settings");
            var settings = c.Resolve<ISettingsCollection>("Repository Settings");
            settings.Values.Single(k => k.Key == YourSettings.Key_RepositoryPath).Value = root;
            settings.Save(SettingsImplementationLevel.Machine, c.Resolve<ISettingsContext>().MachineName);
            var builder = c.Resolve<RepositoryBuilderViewModel>();
            string folder = Path.Combine(root, "Modules", "Rates");
            Directory.CreateDirectory(folder);
            var module = new OnlineModule { ModuleName = "Rates" };
            builder.Repository = new ObservableCollection<OnlineModule> { module };

            Answer(c, DialogBoxStatus.Yes, b => b.Yes);
            builder.RemoveAllModulesCommand.Execute(module);

            for (int i = 0; i < 100 && Directory.Exists(folder); i++) System.Threading.Thread.Sleep(100);
            Assert.False(Directory.Exists(folder));
            Assert.Empty(builder.Repository);
        }

        [Fact]
        public void InvoiceValuePromptGoesBackToEditingOnCancel()
        {
            var c = Shell();
            var screen = (MainViewModel)FormatterServices.GetUninitializedObject(typeof(MainViewModel));
            typeof(MainViewModel).GetField("_Container", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, c);
            MethodInfo ask = typeof(MainViewModel).GetMethod("ContinueInvoiceValueEdit", BindingFlags.NonPublic | BindingFlags.Instance);

            Answer(c, DialogBoxStatus.Cancel, b => b.Cancel);
            Assert.True(((Task<bool>)ask.Invoke(screen, null)).Result);
        }
    }
}
