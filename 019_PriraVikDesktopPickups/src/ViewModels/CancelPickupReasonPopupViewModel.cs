using System;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Pickups.Interfaces;
using Unity;

namespace PriraVik.Desktop.Pickups.ViewModels
{
    /// <summary>
    /// Asks for the reason of a pickup cancellation before the cancel request is sent.
    /// </summary>
    public class CancelPickupReasonPopupViewModel : PopupViewModelBase, ICancelPickupReasonPopupViewModel
    {
        private Action<string> _onReason;
        private string _Reason;

        public CancelPickupReasonPopupViewModel(ICancelPickupReasonPopupView view, IUnityContainer container)
            : base(view, container, "Cancel Pickup", "Pickups", "CancelPickupReasonPopupViewModel", PopupWindowState.Closed)
        {
        }

        public string Reason
        {
            get { return _Reason; }
            set { _Reason = value; OnPropertyChanged("Reason"); }
        }

        public void Open(Action<string> onReason)
        {
            _onReason = onReason;
            Reason = "";
            Container.Resolve<Microsoft.Practices.Prism.Events.IEventAggregator>().GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(this);
        }

        RelayCommand _OkCommand;
        public ICommand OkCommand
        {
            get
            {
                return _OkCommand ?? (_OkCommand = new RelayCommand(param =>
                {
                    WindowState = PopupWindowState.Closed;
                    _onReason?.Invoke(Reason);
                }, param => !string.IsNullOrWhiteSpace(Reason)));
            }
        }

        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get { return _CloseCommand ?? (_CloseCommand = new RelayCommand(param => { WindowState = PopupWindowState.Closed; }, param => true)); }
        }
    }
}
