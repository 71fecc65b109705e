// The view model interfaces that the view models of this module
// implement and that its bootstrapper (IntegrationWizardGUIModule) registers them under. No caller
// uses a member through them beyond IViewModel; a setup popup's is also the ISubItemControl the Link editor opens.
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public interface IAdditionalDataPopupViewModel : IViewModel { }
    public interface IAdditionalSearchFieldPopupViewModel : IViewModel { }
    public interface IBeforeObjectSentToScreenActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface ICSharpScriptPopupViewModel : IViewModel { }
    public interface ICallIntegrationActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface ICallMultipleIntegrationMappingsSetupPopupViewModel : IViewModel { }
    public interface IChangeIntegrationActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface IChangeSenderPopupViewModel : IViewModel { }
    public interface IClientRestartPopupViewModel : IViewModel { }
    public interface IColumnSelectionPopupViewModel : IViewModel { }
    public interface ICreateNewPopupViewModel : IViewModel { }
    public interface IDeleteSemaphoreSettingPopupViewModel : IViewModel { }
    public interface IDemandExportSelectionPopupViewModel : IViewModel { }
    public interface IDisplayDictionaryPopupViewModel : IViewModel { }
    public interface IEODExportActionSettingsPopupViewModel : IViewModel, ISubItemControl { }
    public interface IEditColumnMappingPopupViewModel : IViewModel { }
    public interface IEditEventListenerPopupViewModel : IViewModel { }
    public interface IEditEventPopupViewModel : IViewModel { }
    public interface IEditIntegrationPopupViewModel : IViewModel { }
    public interface IEditLogicalMappingPopupViewModel : IViewModel { }
    public interface IEditMappingPopupViewModel : IViewModel { }
    public interface IEditMappingTypePopupViewModel : IViewModel { }
    public interface IEditProfilePopupViewModel : IViewModel { }
    public interface IEditSemaphoreSettingPopupViewModel : IViewModel { }
    public interface IHotKeyConfigurationPopupViewModel : IViewModel { }
    public interface IHotKeyEventConfigPopupViewModel : IViewModel, ISubItemControl { }
    public interface IIntegrationLoadCompleteEventPopupViewModel : IViewModel, ISubItemControl { }
    public interface IIntegrationMainPopupViewModel : IViewModel { }
    public interface ILinkLoggingViewModel : IViewModel { }
    public interface ILinkSettingsPopupViewModel : IViewModel { }
    public interface IModifySelectedRecordOrderPopupViewModel : IViewModel { }
    public interface IObjectSetEventPopupViewModel : IViewModel, ISubItemControl { }
    public interface IRecordSelectionPopupViewModel : IViewModel { }
    public interface ISaveObjectActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface ISleepActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface IStartApplicationActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface ITimerConfigurationPopupViewModel : IViewModel { }
    public interface ITimerEventConfigPopupViewModel : IViewModel, ISubItemControl { }
}
