using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Pickups.Interfaces
{
    public interface IPickupView : IView { }
    public interface ILTLBillingAddressPopupView : IView { }
    public interface ICancelPickupReasonPopupView : IView { }
    public interface IConfirmMultipleDeletePopupView : IView { }
    public interface IAvailablePickupsPopupPopupView : IView { }

    public interface IPickupViewModel : IViewModel { }
    public interface ILTLBillingAddressPopupViewModel : IViewModel { }

    public interface ICancelPickupReasonPopupViewModel : IViewModel
    {
        /// <summary>
        /// Opens the popup; OK hands the reason the user typed to onReason.
        /// </summary>
        void Open(System.Action<string> onReason);
    }

    public interface IConfirmMultipleDeletePopupViewModel : IViewModel
    {
        /// <summary>
        /// Opens the popup for count items; Yes runs onConfirm.
        /// </summary>
        void Open(int count, System.Action onConfirm);
    }

    public interface IAvailablePickupsPopupPopupViewModel : IViewModel
    {
        void SetAvailableOptions(PickupScheduleOption[] options);
        void SetPickViewModelDelegate(ViewModels.PickupViewModel model);
        PopupWindowState WindowState { get; set; }
    }

    /// <summary>
    /// The singleton that handles CreateLTLPickupEvent from the shipping screen.
    /// </summary>
    public interface ICreateLTLPickupFromShipping { }

    /// <summary>
    /// Registered as a container singleton for pickup integrations.
    /// </summary>
    public interface IPickupsIntegrationInteractions { }
}
