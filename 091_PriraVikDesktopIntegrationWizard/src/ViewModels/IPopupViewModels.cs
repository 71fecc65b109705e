using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    // The setup popup view model contracts the module registers; each popup view model implements one,
    // and each is the ISubItemControl the Link editor opens.
    public interface IChangeProceedStateViewModel : IViewModel, ISubItemControl { }
    public interface IDialogBoxActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface IDialogSelectionMadeLogicPopupViewModel : IViewModel, ISubItemControl { }
    public interface IFieldActionEventListenPopupViewModel : IViewModel, ISubItemControl { }
    public interface IFieldLogicEventEditorPopupViewModel : IViewModel, ISubItemControl { }
    public interface IMessageBoxActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface INotificationAreaActionSettingsPopupViewModel : IViewModel, ISubItemControl { }
    public interface IPasswordBoxActionConfigurationPopupViewModel : IViewModel, ISubItemControl { }
    public interface IPasswordBoxLogicItemPopupViewModel : IViewModel, ISubItemControl { }
    public interface IReadScaleActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface ISetFieldsActionsPopupViewModel : IViewModel, ISubItemControl { }
    public interface ITalkActionPopupViewModel : IViewModel, ISubItemControl { }
}
