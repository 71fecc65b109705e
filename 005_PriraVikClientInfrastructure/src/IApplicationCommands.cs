using System;
using System.Collections.Generic;
using System.Data;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// What the shell offers the modules: open and close views and popups, reach open view
    /// models, show messages and status dialogs, and the names of the main view models.
    /// </summary>
    public interface IApplicationCommands
    {
        string ViewModelName_Shipping { get; }
        string ViewModelName_Rating { get; }
        string ViewModelName_Tracking { get; }
        string ViewModelName_Pickups { get; }
        string ViewModelName_AddressChecker { get; }
        string ViewModelName_Locator { get; }
        string ViewModelName_PELVAVIO { get; }
        string ViewModelName_Shell { get; }
        string ViewModelName_NewInstallWizardPriraVik { get; }
        string ViewModelName_NewInstallWizardPELVAVIO { get; }
        string ViewModelName_ApplicationUpdates { get; }
        string ViewModelName_AcceptEULA { get; }
        string GetTypeFilePath(System.Type type);
        string GetTypeFilePath(string typeName);
        string GetTypeFolderPath(Type type);
        string GetTypeFolderPath(string typeName);
        void OpenFolder(string folder);
        void OpenFolderSelectFile(string fileName);
        void OpenFile(string fileName);
        void DisplayDataSet(DataSet table, string Title);
        void DisplayDataTable(DataTable table, string Title);
        string EncodeString(string s);
        string DecodeString(string s);
        void SetActiveViewModelProperty(string viewModelName, string propteryName, object value);
        void SetActiveViewModelProperty(string viewModelName, Dictionary<string, object> Values);
        IViewModel GetActiveViewModel(string name);
        IViewModel GetActiveViewModel(Type viewModelType);
        void CloseView(Type viewType);
        void CloseAllViews();
        void CloseView(object view);
        void ClosePopupView(object view);
        void OpenView(string title, Type viewType);
        void ClosePopupViews();
        void OpenPopupView(string title, Type viewType);
        void OpenPopupView(string type);
        void OpenPopupView(string title, IViewModel viewModel);
        void NotificationAreaMessage(string message);
        void NotificationAreaMessage(string Message, bool DisplayProgressBar);
        void NotificationAreaMessage(string Message, string DetailText);
        void NotificationAreaMessage(string Message, string DetailText, int FontSize);
        void NotificationAreaMessage(string Message, string DetailText, int FontSize, System.Windows.Media.Color color);
        void StatusDialogUpdate(string Message);
        void StatusDialogClose();
        void DisplayMessage(string title, string message);
        string StatusDialogOpen(string message, string title);
        object GetViewModelProperty(string viewModelTypeName, string propertyName);
        void SetViewModelProperty(string viewModelTypeName, string propertyName, object value);
        void CallViewModelMethod(string viewModelTypeName, string methodName, object[] values = null);
        object GetViewModel(string viewModelTypeName);
        object GetContainerObject(string name);
        object SetProperty(string path, object value, object owner);
        void CallMethod(string path, object value, object[] parameters = null);
        IDispatcher ToolboxDispatcher { get; }
        object GetProperty(string path, object value);
        string ShellVersionNumber { get; }
        object GetItemValue(string value, Type destinationType);
        void OpenPrinterSettings();
    }
}
