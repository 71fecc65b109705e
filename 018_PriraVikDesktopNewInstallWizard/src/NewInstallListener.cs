/*
 * Listens for NewInstallEvent. On each event it loads the installer status, and while accounts are
 * not marked as set up and no download-complete flag exists, it makes sure a database connection
 * settings file exists and then asks the shell to open the install view. The subscription is made
 * in the constructor, so an instance must exist before an event is published for that event to be
 * handled.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.NewInstallWizard.Models;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.NewInstallWizard
{
    public class NewInstallListener : INewInstallListener
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;


        public NewInstallListener(IEventAggregator eventaggregator, IUnityContainer container,
                                  ILogger logger,
                                  IUserSecurityPermissions securityRegistry)
        { 
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Held strongly: 085 registers its own listener under the same interface later, which
            // drops this one from the container.
            _EventAggregator.GetEvent<NewInstallEvent>().Subscribe(ListenForNewInstall, true);
        }

        /// <summary>
        /// The string payload is not read; every publish runs the same check.
        /// </summary>
        public void ListenForNewInstall(string s)
        { 
            var _Model = new InstallerStatus();
            _Model.Load();


            if (!_Model.Accounts)
            {
                // Once this flag exists, the wizard is never reopened from here, even while
                // accounts are still unset.
                if (Constants.FlagExists("DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD")) { return; }

                // The file name is appended directly to SettingsPath, so that path must end with a
                // separator.
                var DatabaseFileFound = System.IO.File.Exists(PriraVik.Client.Infrastructure.Paths.SettingsPath + "Settings_Database_Connection.XML");
                if (!DatabaseFileFound)
                {
                    // Saved only when the connection file is missing, and always before the
                    // install view is opened.
                    var Database = new DatabaseConfigurationModel(_EventAggregator, _Container, _Logger);
                    Database.Save(false);
                }

                // The view is identified by the full name of its view-model interface.
                var message = new OpenCloseModulePayload { FullTypeName = typeof(ViewModels.IInstallViewModel).ToString() };
                _EventAggregator.GetEvent<OpenModuleEvent>().Publish(message);

            }
        }
    }
}
