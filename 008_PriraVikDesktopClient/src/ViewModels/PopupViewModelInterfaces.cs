using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Client.ViewModels
{
    // The shell's popup view models, each under the interface its class names. The shell opens
    // them through the container and ApplicationCommands, which use them as IViewModel.
    public interface IAddressBookLookupPopupViewModel : IViewModel { }
    public interface IAdjustInstallPathPopupViewModel : IViewModel { }
    public interface IBackupRestorePopupViewModel : IViewModel { }
    public interface IBackupToolboxFolderPopupViewModel : IViewModel { }
    public interface IBetaUpdatePopupViewModel : IViewModel { }
    public interface ICICAutoLoginPopupViewModel : IViewModel { }
    public interface ICheckNETVersionPopupViewModel : IViewModel { }
    public interface IClientDatabaseSetupPopupViewModel : IViewModel { }
    public interface IConfigurationScreenPopupViewModel : IViewModel { }
    public interface IDataSourceTableMapperPopupViewModel : IViewModel { }
    public interface IDisplayDataSetPopupViewModel : IViewModel { }
    public interface IDisplayDataTablePopupViewModel : IViewModel { }
    public interface IExecutionPathPopupViewModel : IViewModel { }
    public interface IExpireCICLoginPopupViewModel : IViewModel { }
    public interface IExportImportConnectionViewModel : IViewModel { }
    public interface IFSMSDefaultServersPopupViewModel : IViewModel { }
    public interface IIntegrationScriptPopupViewModel : IViewModel { }
    public interface IPasswordLockControlPanelPopupViewModel : IViewModel { }
    public interface IPasswordPopupViewModel : IViewModel { }
    public interface IPrinterSetupPopupViewModel : IViewModel { }
    public interface IProceedPopupViewModel : IViewModel { }
    public interface IProductCodePopupViewModel : IViewModel { }
    public interface ISettingEditItemPopupViewModel : IViewModel { }
    public interface ISettingsLocalePopupViewModel : IViewModel { }
    public interface IStartupModuleSettingPopupViewModel : IViewModel { }
    public interface ITextViewerPopupViewModel : IViewModel { }
    public interface ITransactionBrokerPopupViewModel : IViewModel { }
    public interface ITranslationScriptingPopupViewModel : IViewModel { }
    public interface IUserPasswordPopupViewModel : IViewModel { }
    public interface IVerifyAndInsertModuleProductCodePopupViewModel : IViewModel { }
    public interface IXPSViewerPopupViewModel : IViewModel { }

    /// <summary>
    /// The yes/no message box popup: title, message, the buttons shown, and the GUID that its
    /// answer carries back.
    /// </summary>
    public interface IDialogBoxPopupViewModel : IViewModel
    {
        string Title { get; set; }
        string Message { get; set; }
        string GUID { get; set; }
        DisplayedMessageButtons Buttons { get; set; }
    }
}
