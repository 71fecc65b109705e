using System;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Pickups.Interfaces;
using Unity;

namespace PriraVik.Desktop.Pickups.ViewModels
{
    /// <summary>
    /// Confirms the deletion of several stored pickups at once.
    /// </summary>
    public class ConfirmMultipleDeletePopupViewModel : PopupViewModelBase, IConfirmMultipleDeletePopupViewModel
    {
        private Action _onConfirm;
        private string _Message;

        public ConfirmMultipleDeletePopupViewModel(IConfirmMultipleDeletePopupView view, IUnityContainer container)
            : base(view, container, "Delete Pickups", "Pickups", "ConfirmMultipleDeletePopupViewModel", PopupWindowState.Closed)
        {
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged("Message"); }
        }

        public void Open(int count, Action onConfirm)
        {
            _onConfirm = onConfirm;
            Message = "Delete the " + count + " selected pickups?";
            Container.Resolve<Microsoft.Practices.Prism.Events.IEventAggregator>().GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(this);
        }

        RelayCommand _YesCommand;
        public ICommand YesCommand
        {
            get
            {
                return _YesCommand ?? (_YesCommand = new RelayCommand(param =>
                {
                    WindowState = PopupWindowState.Closed;
                    _onConfirm?.Invoke();
                }, param => true));
            }
        }

        RelayCommand _NoCommand;
        public ICommand NoCommand
        {
            get { return _NoCommand ?? (_NoCommand = new RelayCommand(param => { WindowState = PopupWindowState.Closed; }, param => true)); }
        }
    }
}
