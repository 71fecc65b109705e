/*
 * Shows a status popup for one background job at a time, driven by events. An open event fills the
 * title, message, job id and cancel visibility and opens the window. Update and cancel events act
 * only when their JobGUID equals the one shown, so once a new job opens, events for the earlier
 * job are ignored. The cancel command does not close the window: it publishes a close request with
 * the job id and hides the button, and the window closes on a matching cancel event.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using System;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
	public class StatusDialogViewModel : BaseSubScreenViewModel, IDisposable
    {
        IEventAggregator _eventAggregator;
        public event EventHandler<EventArgs> CloseViewEvent;

        #region constructor
        /// <summary>
        /// The subscriptions made here stay in place until Dispose removes them.
        /// </summary>
        public StatusDialogViewModel(IEventAggregator eventAggregator)
        {
            WindowState = PopupWindowState.Closed;
            ViewName = "Status Window";
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<StatusDialogOpen>().Subscribe(StatusDialogOpen);
            _eventAggregator.GetEvent<StatusDialogCanceled>().Subscribe(StatusDialogCancel);
            _eventAggregator.GetEvent<StatusDialogUpdate>().Subscribe(StatusDialogUpdate);
        }

        public void Dispose()
        {
            _eventAggregator.GetEvent<StatusDialogOpen>().Unsubscribe(StatusDialogOpen);
            _eventAggregator.GetEvent<StatusDialogCanceled>().Unsubscribe(StatusDialogCancel);
            _eventAggregator.GetEvent<StatusDialogUpdate>().Unsubscribe(StatusDialogUpdate);
        }

        private void StatusDialogOpen(OpenStatusEvent e)
        {
            Title = e.Title;
            Message = e.Message;
            JobGUID = e.JobGUID;
            CancelVisible = e.AllowCancel;
            WindowState = PopupWindowState.Open;
        }
        private void StatusDialogCancel(StatusCancel e)
        {
            if (e.JobGUID == JobGUID)
            {
                WindowState = PopupWindowState.Closed;
            }
        }
        private void StatusDialogUpdate(StatusUpdateMessage e)
        {
            if (e.JobGUID == JobGUID)
            {
                Message = e.Message;
            }
        }
        #endregion

        #region Public Properties

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            // The request carries the current JobGUID so a listener can match it
                            // to the job shown. Hiding the button stops repeated requests while
                            // the window stays open.
                            var c = new StatusCancel();
                            c.JobGUID = JobGUID;
                            _eventAggregator.GetEvent<StatusDialogUserRequestedClose>().Publish(c);
                            CancelVisible = false;
                        },
                        (param) => { return true; });
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// The update and cancel handlers compare this by string equality, so a null id on both
        /// sides also counts as a match.
        /// </summary>
        private string _JobGUID;
        public string JobGUID
        {
            get { return _JobGUID; }
            set
            {
                _JobGUID = value;
                OnPropertyChanged("JobGUID");
            }
        }

        private string _Title;
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }
        }

        private bool _CancelVisible;
        public bool CancelVisible
        {
            get { return _CancelVisible; }
            set
            {
                _CancelVisible = value;
                OnPropertyChanged("CancelVisible");
            }
        }
        #endregion
    }
}
