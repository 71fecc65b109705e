/*
 * Backs a popup, hidden at start, for email addresses of the sender, recipient, third party,
 * broker and another party. The user ticks which of those parties get documents and which
 * documents to send. The entries live in the EmailDocuments form model. CloseCommand copies them
 * into a new business-object LTLEmailDocuments, publishes it on UpdateLTLEmailDocumentsEvent and
 * hides the popup. ClearCommand swaps in an empty form model, and CancelCommand hides without
 * publishing.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.ViewModels;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class LTLEmailDocumentsPopupViewModel : PopupViewModelBase, ILTLEmailDocumentsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private LTLEmailDocuments _EmailDocuments;

        private RelayCommand _CloseCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;

        public LTLEmailDocumentsPopupViewModel(ILTLEmailDocumentsPopupView view, IEventAggregator eventaggregator, 
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) 
            : base(view, container, "LTL Email Documents", "Shipping", "LTLEmailDocuments", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Starts with an empty form model so bindings and CloseCommand have one to read from
            // the start.
            EmailDocuments = new LTLEmailDocuments();
        }
        public LTLEmailDocuments EmailDocuments
        {
            get
            {
                return _EmailDocuments;
            }
            set
            {
                _EmailDocuments = value;
                OnPropertyChanged("EmailDocuments");
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        // The form model is flat, while the business object groups the documents
                        // under DocumentsToEmail and the recipient ticks under
                        // EmailDocumentsToFlags, so each field is copied across by hand.
                        BusinessObjects.Shipping.LTLEmailDocuments Emails = new BusinessObjects.Shipping.LTLEmailDocuments();
                        // IsEnabled is set true on every close, whatever the addresses and ticks
                        // hold.
                        Emails.IsEnabled = true;
                        Emails.SenderEmail = EmailDocuments.SenderEmail;
                        Emails.RecipientEmail = EmailDocuments.RecipientEmail;
                        Emails.ThirdPartyEmail = EmailDocuments.ThirdPartyEmail;
                        Emails.BrokerEmail = EmailDocuments.BrokerEmail;
                        Emails.OtherEmail = EmailDocuments.OtherEmail;

                        Emails.DocumentsToEmail.BOL = EmailDocuments.BOL;
                        Emails.DocumentsToEmail.FreightLabel = EmailDocuments.FreightLabel;
                        Emails.DocumentsToEmail.CustomsDocuments = EmailDocuments.CustomsDocuments;

                        Emails.EmailDocumentsToFlags.Sender = EmailDocuments.SenderFlag;
                        Emails.EmailDocumentsToFlags.Recipient = EmailDocuments.RecipientFlag;
                        Emails.EmailDocumentsToFlags.ThirdParty = EmailDocuments.ThirdPartyFlag;
                        Emails.EmailDocumentsToFlags.Broker = EmailDocuments.BrokerFlag;
                        Emails.EmailDocumentsToFlags.Other = EmailDocuments.OtherFlag;

                        // A new object is built on each close from strings and flags, so what is
                        // published does not change with later edits in the popup.
                        _EventAggregator.GetEvent<UpdateLTLEmailDocumentsEvent>().Publish(Emails);

                        WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _CloseCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                   _ClearCommand = new RelayCommand(param =>
                   {
                       Clear();
                   }, param => true);
                }
                return _ClearCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                   // Hides without publishing and leaves the form model's entries in place.
                   _CancelCommand = new RelayCommand(param =>
                   {
                       WindowState = PopupWindowState.Hidden;
                   }, param => true);
                }
                return _CancelCommand;
            }
        }
        
        /// <summary>
        /// A new form model replaces the old one, and the change notification makes the bindings
        /// switch to it.
        /// </summary>
        public void Clear()
        {
            EmailDocuments = new LTLEmailDocuments();
        }

    }
}
