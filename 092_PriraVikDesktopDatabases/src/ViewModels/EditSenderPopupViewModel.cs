using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Popup that adds, edits or copies one sender of the Senders screen: SetSender loads it (or a
    /// blank one), Save validates it and inserts it into the chosen list or updates it through the
    /// sender provider, then closes.
    /// </summary>
    public class EditSenderPopupViewModel : PopupViewModelBase, IEditSenderPopupViewModel
    {
        protected readonly IEventAggregator _eventaggregator;
        protected readonly IUnityContainer _container;
        protected readonly ILogger _logger;
        private DatabaseType _List;
        private bool _IsNew;

        public EditSenderPopupViewModel(IEditSenderPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : this((IView)view, eventaggregator, container, logger, "Edit Sender", "EditSender")
        {
        }

        protected EditSenderPopupViewModel(IView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, string caption, string screenName)
            : base(view, container, caption, "Databases", screenName, PopupWindowState.Start)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _List = new DatabaseType();
            _IsNew = true;
            CurrentSender = new Sender();
            ButtonText = "Add";
        }

        private Sender _CurrentSender;
        /// <summary>The sender the form edits.</summary>
        public Sender CurrentSender
        {
            get { return _CurrentSender; }
            set { _CurrentSender = value; OnPropertyChanged("CurrentSender"); }
        }

        private string _ButtonText;
        public string ButtonText
        {
            get { return _ButtonText; }
            set { _ButtonText = value; OnPropertyChanged("ButtonText"); }
        }

        /// <summary>
        /// Loads the sender with this id (none: a blank sender) into the form for the given list.
        /// With isNew the loaded sender is saved as a new one (a copy).
        /// </summary>
        public void SetSender(int? id, DatabaseType list, bool isNew)
        {
            _List = list ?? new DatabaseType();
            _IsNew = isNew;
            Sender s = null;
            if (id.HasValue) s = _container.Resolve<ISenderProvider>().Get(id.Value);
            s = s == null ? new Sender() : (isNew ? s.CloneObject() : s);
            if (isNew) s.DatabaseID = null;
            CurrentSender = s;
            ButtonText = isNew ? "Add" : "Update";
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get { return _SaveCommand ?? (_SaveCommand = new RelayCommand(param => { if (Save() == "") Saved(); }, param => true)); }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get { return _CancelCommand ?? (_CancelCommand = new RelayCommand(param => WindowState = PopupWindowState.Closed, param => true)); }
        }

        /// <summary>What happens after a successful save: the popup closes.</summary>
        protected virtual void Saved()
        {
            WindowState = PopupWindowState.Closed;
        }

        /// <summary>
        /// Validates and stores the sender: a new one goes into the chosen user's or group's list
        /// (or the global list), an existing one is updated. Returns the errors shown, empty on success.
        /// </summary>
        public string Save()
        {
            string errors = CurrentSender.Validate();
            if (errors.Length > 0)
            {
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "Invalid Sender", MessageContents = errors });
                return errors;
            }
            try
            {
                var provider = _container.Resolve<ISenderProvider>();
                if (_IsNew || !CurrentSender.DatabaseID.HasValue)
                {
                    int? user = _List.SelectedType == DatabaseTypes.User ? (int?)_List.ID : null;
                    int? group = _List.SelectedType == DatabaseTypes.Group ? (int?)_List.ID : null;
                    CurrentSender.DatabaseID = provider.Insert(CurrentSender, user, group);
                    CurrentSender.UserID = user;
                    CurrentSender.GroupID = group;
                    _IsNew = false;
                }
                else
                {
                    provider.Update(CurrentSender);
                }
                // The Senders screen reloads its list on this event.
                _eventaggregator.GetEvent<AddSenderEvent>().Publish(new DatabaseItem(CurrentSender, true));
                ButtonText = "Update";
                return "";
            }
            catch (Exception ex)
            {
                _logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Error);
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "Sender", MessageContents = ex.Message });
                return ex.Message;
            }
        }
    }
}
