/*
 * Shows a popup message and handles its closing through the shared event aggregator. A
 * CloseMessageBoxEvent from elsewhere runs the close command, which sets WindowState to Closed and
 * asks the resolved application commands to close the popup. A WindowState change to Closed then
 * publishes a focus request carrying FocusID and a close notice carrying CloseEventID, each only
 * when that ID is not blank. Dispose removes the handler and subscription that the constructor
 * attached.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class MessageViewModel : PopupViewModelBase, IMessageViewModel
    {
        private string _Message;
        public string Message { get { return _Message; } set { _Message = value; OnPropertyChanged("Message"); } }


        private string _CloseEventID;
        public string CloseEventID { get { return _CloseEventID; } set { _CloseEventID = value; OnPropertyChanged("CloseEventID"); } }

        private string _FocusID;
        public string FocusID { get { return _FocusID; } set { _FocusID = value; OnPropertyChanged("FocusID"); } }

        private IEventAggregator _eventaggregator;

        public MessageViewModel(IMessageView view, IEventAggregator eventaggregator, IUnityContainer container) : base(view, container, "Message", "Shell", "DisplayMessage", PopupWindowState.Hidden)
        {

            // Message and FocusID start empty but CloseEventID stays null, so nothing is published
            // on close unless a caller sets these IDs.
            Message = "";
            FocusID = "";
            _eventaggregator = eventaggregator;
            _eventaggregator.GetEvent<CloseMessageBoxEvent>().Subscribe(CloseMessageBox);
            this.PropertyChanged += MessageViewModel_PropertyChanged;
        }

        public void Dispose()
        {
            this.PropertyChanged -= MessageViewModel_PropertyChanged;
            _eventaggregator.GetEvent<CloseMessageBoxEvent>().Unsubscribe(CloseMessageBox);
        }


        /// <summary>
        /// The string payload is ignored, so any published CloseMessageBoxEvent closes this popup.
        /// </summary>
        private void CloseMessageBox(string s)
        {
            CloseCommand.Execute(null);
        }

        private void MessageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Closed)
            {
                // The focus request is queued on the UI dispatcher, so it runs after this handler
                // returns and after the close notice below has been published synchronously. The
                // 40 ms sleep blocks the UI thread before publishing.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Trimming makes whitespace-only IDs count as blank.
                    if (FocusID != null && FocusID.Trim() != "")
                    {
                        System.Threading.Thread.Sleep(40);
                        _eventaggregator.GetEvent<FocusAfterMessageEvent>().Publish(FocusID);
                    }
                }));
                

                if(CloseEventID != null && CloseEventID.Trim() != "")
                {
                    _eventaggregator.GetEvent<MessageBoxCloseEvent>().Publish(CloseEventID);
                }
            }
        }

        #region Commands
        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // The command is built once on first access, reused afterwards, and is always
                    // executable.
                    _CloseCommand = new RelayCommand(param =>
                    {
                        // WindowState is set before ClosePopupView is called, so change handling
                        // on that property runs before the popup is removed.
                        this.WindowState = PopupWindowState.Closed;

                        var appCommands = this.Container.Resolve<IApplicationCommands>();
                        if(appCommands != null)
                        {
                            appCommands.ClosePopupView(this);
                        }

                    },
                    param => true);
                }
                return _CloseCommand;
            }
        }
        #endregion
    }
}
