/*
 * Edits a tracking notification in a popup: sender name and email, tracking number, ship date, a
 * personal message and five address slots (Sender, Recipient, Broker, Other1, Other2). SetData
 * loads a stored notification into those slots, and GetData turns them back into a ShipAlert that
 * carries only the addresses that have text. SendCommand publishes that alert on
 * TrackingNotificationRequested under a fresh GUID when SendOnClose is true, and hides the popup
 * either way. HandleSend receives TrackingNotificationCompleted and acts only on the reply whose
 * GUID matches the latest request; Dispose removes that subscription.
 */
using System;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Caching;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Commands;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Messaging;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Views;
using PriraVik.BusinessObjects;
using System.Threading;
using System.ComponentModel;

namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// ViewModel for the Tracking Notifications Popup
    /// </summary>
    public class ShipAlertViewModel : PopupViewModelBase, IShipAlertViewModel, IDisposable
    {
        #region [ Fields ]
        /// <summary>
        /// Address slots; the constructor and SetData give each one an EmailAddress object, so none
        /// is null once the view model is built.
        /// </summary>
        private PriraVik.BusinessObjects.Tracking.EmailAddress _Sender;
        private PriraVik.BusinessObjects.Tracking.EmailAddress _Recipient;
        private PriraVik.BusinessObjects.Tracking.EmailAddress  _Broker;
        private PriraVik.BusinessObjects.Tracking.EmailAddress  _Other1;
        private PriraVik.BusinessObjects.Tracking.EmailAddress  _Other2;
        private string _Name;
        private string _Email;
        private string _TrackingNumber;
        private DateTime? _ShipDate;
        private string _UniqueID;
        private string _Message;

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        #endregion

        /// <summary>
        /// Each setter here raises PropertyChanged under its own name on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public string Message
        {
            get { return this._Message; }
            set
            {
                this._Message = value;
                this.OnPropertyChanged("Message");
            }
        }

        public string UniqueID
        {
            get { return this._UniqueID; }
            set
            {
                this._UniqueID = value;
                this.OnPropertyChanged("UniqueID");
            }
        }

        public DateTime? ShipDate
        {
            get { return this._ShipDate; }
            set
            {
                this._ShipDate = value;
                this.OnPropertyChanged("ShipDate");
            }
        }

        public string TrackingNumber
        {
            get { return this._TrackingNumber; }
            set
            {
                this._TrackingNumber = value;
                this.OnPropertyChanged("TrackingNumber");
            }
        }

        public string Email
        {
            get { return this._Email; }
            set
            {
                this._Email = value;
                this.OnPropertyChanged("Email");
            }
        }

        public string Name
        {
            get { return this._Name; }
            set
            {
                this._Name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public PriraVik.BusinessObjects.Tracking.EmailAddress Sender
        {
            get { return this._Sender; }
            set
            {
                this._Sender = value;
                this.OnPropertyChanged("Sender");
            }
        }

        public PriraVik.BusinessObjects.Tracking.EmailAddress Recipient
        {
            get { return this._Recipient; }
            set
            {
                this._Recipient = value;
                this.OnPropertyChanged("Recipient");
            }
        }

        public PriraVik.BusinessObjects.Tracking.EmailAddress Broker
        {
            get { return this._Broker; }
            set
            {
                this._Broker = value;
                this.OnPropertyChanged("Broker");
            }
        }

        public PriraVik.BusinessObjects.Tracking.EmailAddress Other1
        {
            get { return this._Other1; }
            set
            {
                this._Other1 = value;
                this.OnPropertyChanged("Other1");
            }
        }

        public PriraVik.BusinessObjects.Tracking.EmailAddress Other2
        {
            get { return this._Other2; }
            set
            {
                this._Other2 = value;
                this.OnPropertyChanged("Other2");
            }
        }


        /// <summary>
        /// Set to true by every Send, whether or not a request is published, and reset nowhere in
        /// this class.
        /// </summary>
        private bool _SendOkay = false;
        public bool SendOkay
        {
            get { return this._SendOkay; }
            set
            {
                this._SendOkay = value;
                this.OnPropertyChanged("SendOkay");
            }
        }
        /// <summary>
        /// Unlike the other properties, this setter raises no PropertyChanged, so a binding is not
        /// told when it changes. Send publishes a request only while it is true, and Close sets it
        /// back to false.
        /// </summary>
        private bool _sendOnClose = false;
        public bool SendOnClose
        {
            get { return this._sendOnClose; }
            set
            {
                this._sendOnClose = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShipAlertViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public ShipAlertViewModel(IShipAlertView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Tracking Notifications", "Tracking", "TrackingShipAlerts",PopupWindowState.Hide)
        {
            this._eventaggregator = eventaggregator;
            this._container = container;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
            // The handler only reacts to "WindowState", so the property assignments below, which
            // also raise PropertyChanged, pass through it without effect.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ShipAlertViewModel_PropertyChanged);

            // Every completion published on the aggregator reaches this handler; HandleSend
            // filters by GUID, and Dispose removes the subscription.
            this._eventaggregator.GetEvent<TrackingNotificationCompleted>().Subscribe(HandleSend);
            this.Message = "";
            this.ShipDate = null;
            this.Name = "";
            this.Email = "";
            // The objects must exist before their Format and Language are set just below; every
            // slot starts as Unknown format and English language, the same defaults EmptyAddress
            // gives.
            this.Other1 = new PriraVik.BusinessObjects.Tracking.EmailAddress();
            this.Other2 = new PriraVik.BusinessObjects.Tracking.EmailAddress();
            this.Recipient = new PriraVik.BusinessObjects.Tracking.EmailAddress();
            this.Sender = new PriraVik.BusinessObjects.Tracking.EmailAddress();
            this.Broker = new PriraVik.BusinessObjects.Tracking.EmailAddress();
            this.Other1.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown;
            this.Other1.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.English;
            this.Other2.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown;
            this.Other2.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.English;
            this.Recipient.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown;
            this.Recipient.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.English;
            this.Sender.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown;
            this.Sender.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.English;
            this.Broker.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown;
            this.Broker.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.English;
        }

        /// <summary>
        /// Same delay pattern as on fade-in elsewhere: IDFocused goes false at once and true about
        /// 100 ms later, once the background worker completes.
        /// </summary>
        private void ShipAlertViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (base.WindowState == PopupWindowState.FadeInFocus)
                {
                    this.IDFocused = false;
                    BackgroundWorker focus = new BackgroundWorker();
                    focus.WorkerReportsProgress = true;
                    focus.WorkerSupportsCancellation = false;
                    focus.DoWork += (s, args) =>
                    {
                        // Just to "wait"
                        Thread.Sleep(100);
                    };
                    focus.RunWorkerCompleted += (s, args) =>
                    {
                        this.IDFocused = true;
                    };
                    focus.RunWorkerAsync();
                    
                }
            }
        }

        /// <summary>
        /// A completion whose GUID differs from _GUID belongs to another request or an earlier send
        /// and is ignored. On error the popup is left in its current state and the messages are
        /// published for display; on success the popup is hidden.
        /// </summary>
        void HandleSend(TrackingNotificationCompleteArgs e)
        {
            if (e.GUID == _GUID)
            {
                if (e.Error)
                {
                    PriraVik.Client.Infrastructure.Message msg = new Message();
                    msg.Title = "Tracking Notification Error";
                    msg.MessageContents = e.Messages;
                    this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
                else
                {
                    base.WindowState = PopupWindowState.Hide;
                }
            }
        }

        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {

                    this._CloseCommand = new RelayCommand(
                        param =>
                        {
                            // Clearing SendOnClose here means a later Send will only hide the
                            // popup, without publishing, unless something sets SendOnClose to true
                            // again.
                            this.SendOnClose = false;
                            base.WindowState = PopupWindowState.Hide;
                        },
                param => true);
                }
                return this._CloseCommand;
            }
        }

        private bool _IDFocused = false;
        public bool IDFocused
        {
            get { return this._IDFocused; }
            set
            {
                this._IDFocused = value;
                this.OnPropertyChanged("IDFocused");
            }
        }

        /// <summary>
        /// Id of the most recent published request; each new Send replaces it, so replies to
        /// earlier requests no longer match in HandleSend.
        /// </summary>
        private String _GUID;
        private RelayCommand _SendCommand;
        public ICommand SendCommand
        {
            get
            {
                if (this._SendCommand == null)
                {
                    _SendCommand = new RelayCommand(
                        param =>
                        {
                            // The window is hidden right after publishing, without waiting for the
                            // reply; an error reply still reaches HandleSend and shows its
                            // messages.
                            SendOkay = true;
                            if (_sendOnClose)
                            {
                                TrackingNotificationEventArgs e = new TrackingNotificationEventArgs();
                                e.GUID = Guid.NewGuid().ToString();
                                e.Alert = GetData();
                                // _GUID is stored before Publish, so even a subscriber that
                                // replies during Publish is matched by HandleSend.
                                _GUID = e.GUID;
                                
                                _eventaggregator.GetEvent<TrackingNotificationRequested>().Publish(e);

                            }
                            // Just hide the window, we’re done now
                            base.WindowState = PopupWindowState.Hide;
                        },
                param => true);
                }
                return this._SendCommand;
            }
        }

        /// <summary>
        /// Loads a stored notification into the slots. Each address is copied into a new
        /// EmailAddress, so edits here do not touch tn's objects. Every slot is emptied first, so a
        /// slot with no address of its role in tn ends up empty.
        /// </summary>
        public void SetData(PriraVik.BusinessObjects.Tracking.TrackingNotification tn)
        {
            // IDFocused is held false while the fields load and set true at the end, so a bound
            // view sees a single false-to-true change per load.
            this.IDFocused = false;
            TrackingNumber = tn.TrackingNumber;
            ShipDate = tn.ShipDate;
            UniqueID = tn.UniqueID;
            Message = tn.PersonalMessage;
            Name = tn.SenderName;
            Email = tn.SenderEmail;
            // Every slot is emptied first, so an address left over from an earlier load cannot
            // survive when tn has no address of that role.
            this.Sender = EmptyAddress();
            this.Recipient = EmptyAddress();
            this.Broker = EmptyAddress();
            this.Other1 = EmptyAddress();
            this.Other2 = EmptyAddress();
            foreach (var address in tn.AllEmails)
            {
                PriraVik.BusinessObjects.Tracking.EmailAddress email = new PriraVik.BusinessObjects.Tracking.EmailAddress();
                email.Address = address.Address;
                email.DeliveryNotification = address.DeliveryNotification;
                email.ExceptionNotification = address.ExceptionNotification;
                email.ShipmentNotification = address.ShipmentNotification;
                email.TenderNotification = address.TenderNotification;
                // The Format and Language switches copy only the values they name; any other value
                // leaves the field as a new EmailAddress has it.
                switch (address.Format)
                {
                    case PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown:
                        email.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailFormat.Text:
                        email.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Text;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailFormat.Both:
                        email.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Both;
                        break;
                }
                switch (address.Language)
                {
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Italian:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Italian;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Indonesian:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Indonesian;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Net:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Net;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.English:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.English;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Dutch:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Dutch;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.French1:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.French1;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.French:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.French;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Spanish1:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Spanish1;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Spanish:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Spanish;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Japanese:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Japanese;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Korean:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Korean;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EmailLanguage.Portuguese:
                        email.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.Portuguese;
                        break;
                }
                // BROKER, RECIPIENT and SENDER overwrite their slot, so with two entries of one
                // role the later one wins. An OTHER entry goes to Other1 only while Other1 is null
                // or its Address equals the empty string, and otherwise to Other2, replacing it.
                // Any other recipient type is dropped.
                switch (address.RecipientType)
                {
                    case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.BROKER:
                        this.Broker = email;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.OTHER:
                        if (this.Other1 == null || this.Other1.Address == "") this.Other1 = email;
                        else this.Other2 = email;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.RECIPIENT:
                        this.Recipient = email;
                        break;
                    case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.SENDER:
                        this.Sender = email;
                        break;
                }
            }
            this.IDFocused = true;
        }
        
        /// <summary>
        /// Gives the same Unknown format and English language defaults the constructor uses for
        /// each slot.
        /// </summary>
        private static PriraVik.BusinessObjects.Tracking.EmailAddress EmptyAddress()
        {
            PriraVik.BusinessObjects.Tracking.EmailAddress empty = new PriraVik.BusinessObjects.Tracking.EmailAddress();
            empty.Format = PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown;
            empty.Language = PriraVik.BusinessObjects.Tracking.EmailLanguage.English;
            return empty;
        }

        /// <summary>
        /// Maps an address from the Tracking enums to the BusinessObjects.Enums values of the same
        /// names; a value no case names is left as a new ShipAlertEmailAddress has it. GetData
        /// overwrites the mapped RecipientType with the type of the slot it reads.
        /// </summary>
        private BusinessObjects.ShipAlertEmailAddress ConvertAddress(PriraVik.BusinessObjects.Tracking.EmailAddress a)
        {
            BusinessObjects.ShipAlertEmailAddress address = new BusinessObjects.ShipAlertEmailAddress();
            address.Address = a.Address;
            address.DeliveryNotification = a.DeliveryNotification;
            address.ExceptionNotification = a.ExceptionNotification;
            address.ShipmentNotification = a.ShipmentNotification;
            address.TenderNotification = a.TenderNotification;
            switch (a.RecipientType)
            {
                case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.BROKER:
                    address.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.BROKER;
                    break;
                case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.OTHER:
                    address.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.OTHER;
                    break;
                case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.RECIPIENT:
                    address.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.RECIPIENT;
                    break;
                case PriraVik.BusinessObjects.Tracking.EMailNotificationRecipientType.SENDER:
                    address.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.SENDER;
                    break;
            }
            switch (a.Format)
            {
                case PriraVik.BusinessObjects.Tracking.EmailFormat.Unknown:
                    address.Format = BusinessObjects.Enums.EmailFormat.Unknown;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailFormat.Text:
                    address.Format = BusinessObjects.Enums.EmailFormat.Text;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailFormat.Both:
                    address.Format = BusinessObjects.Enums.EmailFormat.Both;
                    break;
            }
            switch (a.Language)
            {
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Italian:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Italian;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Indonesian:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Indonesian;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Net:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Net;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.English:
                    address.Language = BusinessObjects.Enums.EmailLanguage.English;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Dutch:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Dutch;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.French1:
                    address.Language = BusinessObjects.Enums.EmailLanguage.French1;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.French:
                    address.Language = BusinessObjects.Enums.EmailLanguage.French;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Spanish1:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Spanish1;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Spanish:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Spanish;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Japanese:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Japanese;
                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Korean:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Korean;

                    break;
                case PriraVik.BusinessObjects.Tracking.EmailLanguage.Portuguese:
                    address.Language = BusinessObjects.Enums.EmailLanguage.Portuguese;
                    break;
            }
            return address;
        }

        /// <summary>
        /// Addresses are added in the order Sender, Broker, Recipient, Other1, Other2, and a slot
        /// whose Address is null or empty is skipped. Example: if only Recipient and Other2 hold
        /// text, Addresses gets two entries, RECIPIENT then OTHER.
        /// </summary>
        public BusinessObjects.ShipAlert GetData()
        {
            BusinessObjects.ShipAlert al = new BusinessObjects.ShipAlert();
            al.PersonalMessage = Message;
            al.Email = Email;
            al.Name = Name;
            al.ShipDate = ShipDate;
            al.TrackingNumber = TrackingNumber;
            al.UniqueID = UniqueID;

            BusinessObjects.ShipAlertEmailAddress a = ConvertAddress(this.Sender);
            // The role comes from the slot, not from the RecipientType stored in the address, so
            // an address loaded into Sender is always sent as SENDER.
            a.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.SENDER;

            //Send the Sender only if the email address exists. 
            if (a.Address != null && a.Address.Length > 0)
            {
                al.Addresses.Add(a);
            }

            a = ConvertAddress(this.Broker);
            a.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.BROKER;
            if (a.Address != null && a.Address.Length > 0)
            {
                al.Addresses.Add(a);
            }

            a = ConvertAddress(this.Recipient);
            a.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.RECIPIENT;
            if (a.Address != null && a.Address.Length > 0)
            {
                al.Addresses.Add(a);
            }

            a = ConvertAddress(this.Other1);
            a.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.OTHER;
            if (a.Address != null && a.Address.Length > 0)
            {
                al.Addresses.Add(a);
            }

            a = ConvertAddress(this.Other2);
            a.RecipientType = BusinessObjects.Enums.EMailNotificationRecipientType.OTHER;
            if (a.Address != null && a.Address.Length > 0)
            {
                al.Addresses.Add(a);
            }

            return al;
        }
        /// <summary>
        /// Removes the HandleSend subscription that the constructor added, so this instance no
        /// longer handles completions after it is disposed.
        /// </summary>
        public void Dispose()
        {
            this._eventaggregator.GetEvent<TrackingNotificationCompleted>().Unsubscribe(HandleSend);
        }
    } //End class
}
