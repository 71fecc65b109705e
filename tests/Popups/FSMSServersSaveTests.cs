using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Authentication;
using FSMSServerProvider = PriraVik.Data.SQLProvider.FSMSServerProvider;
using SettingsProvider = PriraVik.Data.SQLProvider.SettingsProvider;
using SettingsFileProvider = PriraVik.Data.SQLProvider.SettingsFileProvider;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Popups
{
    /// <summary>
    /// The FSMS Servers popup saves the order chosen as the "FSMSDefaultList" settings file; the
    /// shell and the popup read the allowed servers back in that order.
    /// </summary>
    public class FSMSServersSaveTests
    {
        class View : Desktop.Client.Views.IFSMSDefaultServersPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>Runs a load's completion on its worker, then lets the test go on.</summary>
        class Done : SynchronizationContext
        {
            public readonly ManualResetEventSlim Ran = new ManualResetEventSlim();
            public override void Post(SendOrPostCallback d, object state) { d(state); Ran.Set(); }
        }

        IUnityContainer _c = LocalDatabase.Container();

        public FSMSServersSaveTests()
        {
            LocalDatabase.Create();
            _c.RegisterInstance<Desktop.Client.Views.IFSMSDefaultServersPopupView>(new View());
            _c.RegisterInstance<ISettingsContext>(null);
            _c.RegisterType<ISettingFileProvider, SettingsFileProvider>();
            _c.RegisterType<ISettingsFileStore, SettingsFileDatabaseStore>();
            _c.RegisterType<IFSMSServerProvider, FSMSServerProvider>();
            _c.RegisterType<IFSMSServerLists, FSMSServerLists>();
            foreach (string name in new[] { "A", "B", "C" })
                _c.Resolve<IFSMSServerProvider>().Insert(new FSMSServer { Name = name, Address = "fsms-" + name }, null, null);
        }

        /// <summary>Picks the level, waits for its list, moves the server at index up and saves.</summary>
        static List<string> MoveUpAndSave(FSMSDefaultServersPopupViewModel popup, SettingFileType level, int index)
        {
            var done = new Done();
            SynchronizationContext before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(done);
            try { popup.SettingFileType = level; }
            finally { SynchronizationContext.SetSynchronizationContext(before); }
            Assert.True(done.Ran.Wait(30000));
            popup.SelectedServer = popup.Servers[index];
            popup.UpCommand.Execute(null);
            List<string> order = popup.Servers.Select(k => k.Name).ToList();
            popup.SaveCommand.Execute(null);
            return order;
        }

        List<string> ReadBack(int userId)
        {
            _c.RegisterInstance<IUser>(new User { UserName = "u" + userId, UserId = userId, IsAuthenticated = true });
            return _c.Resolve<IFSMSServerLists>().GetAllowedServers().Select(k => k.Name).ToList();
        }

        [Fact]
        public void ASavedOrderIsReadBackAndLeavesAnotherSettingAsItWas()
        {
            var store = _c.Resolve<ISettingsFileStore>();
            foreach (string name in new[] { "A", "B", "C" })
                store.Save(new SaveFileSettings { ItemToSave = name, Name = "other" + name, SettingType = "other", SettingSubType = "other", FileTypeAccessLevel = SettingFileType.Global });
            var popup = _c.Resolve<FSMSDefaultServersPopupViewModel>();

            // Moved up: C over B, then C over A; the second save rewrites the first.
            for (int i = 2; i > 0; i--)
                Assert.Equal(MoveUpAndSave(popup, SettingFileType.Client, i), _c.Resolve<IFSMSServerLists>().GetAllowedServers().Select(k => k.Name));
            Assert.Equal("C", popup.Servers[0].Name);
            Assert.Equal(new[] { "A", "B", "C" }, store.GetAll<string>(new SettingFile { ObjectType = "other", ObjectSubType = "other" }).OrderBy(k => k));
        }

        /// <summary>
        /// The popup reads the global order for a user with none of their own; a Save at User
        /// adds theirs, and every other user keeps the global one.
        /// </summary>
        [Fact]
        public void ASaveAtUserBesideAGlobalOrderLeavesTheGlobalOrderAsItWas()
        {
            _c.RegisterInstance<IUser>(new User { UserName = "clerk", UserId = 7, IsAuthenticated = true });
            List<string> global = MoveUpAndSave(_c.Resolve<FSMSDefaultServersPopupViewModel>(), SettingFileType.Client, 2);

            List<string> own = MoveUpAndSave(_c.Resolve<FSMSDefaultServersPopupViewModel>(), SettingFileType.User, 1);

            Assert.Equal(new[] { "C", "A", "B" }, own);
            Assert.Equal(own, ReadBack(7));
            Assert.Equal(global, ReadBack(8));
        }

        /// <summary>
        /// Opened without a settings context, a stored level the user may not save to falls back
        /// to Client, which is read back for this machine.
        /// </summary>
        [Fact]
        public void AStoredLevelNotAllowedFallsBackToClientForThisMachine()
        {
            _c.RegisterType<ISettingsProvider, SettingsProvider>();
            _c.RegisterType<ISettingsCollection, FSMSDefaultServerSettings>("FSMS Default Servers");
            ISettingsCollection stored = _c.Resolve<ISettingsCollection>("FSMS Default Servers");
            stored.Values.Single().Value = SettingFileType.User.ToString();
            stored.Save(SettingsImplementationLevel.Multiple, Environment.MachineName);

            _c.Resolve<FSMSDefaultServersPopupViewModel>().WindowState = PopupWindowState.Maximized;

            Assert.True(SpinWait.SpinUntil(() =>
            {
                stored.Load(SettingsImplementationLevel.Multiple, Environment.MachineName);
                return stored.Values.Single().Value == SettingFileType.Client.ToString();
            }, 10000));
        }
    }
}
