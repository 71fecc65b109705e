// Missing from the first commit: the view model interfaces that the view models of this module
// implement and that its bootstrapper (IntegrationWizardGUIModule) registers them under. No caller
// uses a member through them beyond IViewModel.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public interface IAdditionalDataPopupViewModel : IViewModel { }
    public interface IAdditionalSearchFieldPopupViewModel : IViewModel { }
    public interface IBeforeObjectSentToScreenActionPopupViewModel : IViewModel { }
    public interface ICSharpScriptPopupViewModel : IViewModel { }
    public interface ICallIntegrationActionPopupViewModel : IViewModel { }
    public interface ICallMultipleIntegrationMappingsSetupPopupViewModel : IViewModel { }
    public interface IChangeIntegrationActionPopupViewModel : IViewModel { }
    public interface IChangeSenderPopupViewModel : IViewModel { }
    public interface IClientRestartPopupViewModel : IViewModel { }
    public interface IColumnSelectionPopupViewModel : IViewModel { }
    public interface ICreateNewPopupViewModel : IViewModel { }
    public interface IDeleteSemaphoreSettingPopupViewModel : IViewModel { }
    public interface IDemandExportSelectionPopupViewModel : IViewModel { }
    public interface IDisplayDictionaryPopupViewModel : IViewModel { }
    public interface IEODExportActionSettingsPopupViewModel : IViewModel { }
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
    public interface IHotKeyEventConfigPopupViewModel : IViewModel { }
    public interface IIntegrationLoadCompleteEventPopupViewModel : IViewModel { }
    public interface IIntegrationMainPopupViewModel : IViewModel { }
    public interface ILinkLoggingViewModel : IViewModel { }
    public interface ILinkSettingsPopupViewModel : IViewModel { }
    public interface IModifySelectedRecordOrderPopupViewModel : IViewModel { }
    public interface IObjectSetEventPopupViewModel : IViewModel { }
    public interface IRecordSelectionPopupViewModel : IViewModel { }
    public interface ISaveObjectActionPopupViewModel : IViewModel { }
    public interface ISleepActionPopupViewModel : IViewModel { }
    public interface IStartApplicationActionPopupViewModel : IViewModel { }
    public interface ITimerConfigurationPopupViewModel : IViewModel { }
    public interface ITimerEventConfigPopupViewModel : IViewModel { }
}
