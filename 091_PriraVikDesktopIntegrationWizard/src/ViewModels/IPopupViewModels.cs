using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    // The popup view model contracts the module registers; each popup view model implements one.
    public interface IChangeProceedStateViewModel : IViewModel { }
    public interface IDialogBoxActionPopupViewModel : IViewModel { }
    public interface IDialogSelectionMadeLogicPopupViewModel : IViewModel { }
    public interface IFieldActionEventListenPopupViewModel : IViewModel { }
    public interface IFieldLogicEventEditorPopupViewModel : IViewModel { }
    public interface IMessageBoxActionPopupViewModel : IViewModel { }
    public interface INotificationAreaActionSettingsPopupViewModel : IViewModel { }
    public interface IPasswordBoxActionConfigurationPopupViewModel : IViewModel { }
    public interface IPasswordBoxLogicItemPopupViewModel : IViewModel { }
    public interface IReadScaleActionPopupViewModel : IViewModel { }
    public interface ISetFieldsActionsPopupViewModel : IViewModel { }
    public interface ITalkActionPopupViewModel : IViewModel { }
}
