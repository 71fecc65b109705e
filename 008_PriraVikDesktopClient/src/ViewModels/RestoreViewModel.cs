/*
 * Restore-mode variant of the backup/restore popup: it keeps all of the base behavior and changes
 * only the starting flags and caption.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class RestoreViewModel : BackupRestorePopupViewModel
    {
        public RestoreViewModel(IBackupRestorePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view, eventaggregator, container, logger, securityRegistry)
        {
            // Set after the base constructor and before the window opens, so opening runs restore
            // setup.
            BackupEnabled = false;
            RestoreEnabled = true;
            Caption = "Restore Settings";
        }
    }



}
