/*
 * A semaphore-file popup used as an action step. It keeps all the editing, file picking and saving
 * of EditSemaphoreSettingPopupViewModel. It only changes the settings this constructor writes
 * after the base constructor has run.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.IntegrationWizard;
    using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
    using PriraVik.Client.Infrastructure.Services;
    using DataHelper.Translation;
    using PriraVik.Desktop.Integration.GUI.Logic;
    using PriraVik.Desktop.Integration.GUI.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    public class DeleteSemaphoreSettingPopupViewModel : EditSemaphoreSettingPopupViewModel, IDeleteSemaphoreSettingPopupViewModel
    {
        public DeleteSemaphoreSettingPopupViewModel(
             IEditSemaphoreSettingPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) : base(view, eventaggregator, container, logger, securityRegistry)
        {
            // ActionSetting makes the inherited Name return the delete label, and it makes
            // DatabaseItem mark the saved record as an action.
            SubItemType = SubItemType.ActionSetting;
            base.Caption = "Delete Semaphore Action";
            this.Description = "Delete Semaphore File";
            // Hides the And/Or choice that the base turns on; JoinType stays at its starting value
            // of And.
            JoinsUsed = false;
        }        
    }
}
