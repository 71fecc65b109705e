/*
 * Backs a popup for setting up a password-box action: a title, message text, a listening id and a
 * password. SaveCommand first copies the password from a PasswordBox passed as its parameter and
 * checks that Text is not blank. It then wraps Item in a WizardEventSubItem and inserts or updates
 * it through a provider resolved from the container, depending on whether DatabaseID is set. On
 * success it publishes the saved id on LogicItemSavedEvent and hides the popup. Item converts
 * between these properties and a PasswordBoxSettings model.
 */
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.ScreenLinking;
    using System.Windows.Input;
    using System.ComponentModel;
    using System.Threading;
    using System;
    using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
    using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
    using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
    using System.Windows.Controls;
    using System.Security;
    using System.Runtime.InteropServices;

    /// <summary>
    /// PopUp box type value that gets entered from the user in an input setup and stored in a variable.
    /// </summary>
    public class PasswordBoxActionConfigurationPopupViewModel : PopupViewModelBase, IPasswordBoxActionConfigurationPopupViewModel 
    {
        #region Fields

        /// <summary>
        /// Used to publish the popup, message and saved events.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves the sub-item provider at save time.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;


        /// <summary>
        /// Copied into PasswordBoxSettings.ListeningID; no check is applied to it here.
        /// </summary>
        private string _ListeningID;
        private string _Text;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Filled from the PasswordBox at save time or through the Password setter, and included in
        /// the saved item.
        /// </summary>
        private string _Password;
        /// <summary>
        /// Null until the first successful insert; after that, saves update.
        /// </summary>
        private int? _DatabaseID;
        private int? _EventParentID;
        private string _Title;
        #endregion

        /// <summary>
        /// Notifying property that the Item setter restores from a saved PasswordBoxSettings.
        /// </summary>
        public string ListeningID 
        { 
            get
            {
                return _ListeningID;
            }
            set
            {
                _ListeningID = value;
                this.OnPropertyChanged("ListeningID");
            }
        }
        #region Constructor

        /// <summary>
        /// Standard constructor for the password box popup view model.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public PasswordBoxActionConfigurationPopupViewModel(IPasswordBoxActionConfigurationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Password Box", "Link Screen Events", "PasswordBoxSetup", PopupWindowState.Hidden)
        {
            // All four text properties start as empty strings, so a fresh instance reports empty
            // strings, not null, in Item.
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            this.Title = "";
            this.Text = "";
            this.ListeningID = "";
            this.Password = "";
        }

        /// <summary>
        /// Publishes this instance on OpenPopupWindow and leaves the opening to the handlers of
        /// that event.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
                
            }
        }

        void TalkActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Shown)
            {
                FocusStart = false;

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                
                worker.DoWork += (s, args) =>
                {
                    Thread.Sleep(100);
                };

                worker.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                };

                worker.RunWorkerAsync();
            }

            
        }

        /// <summary>
        /// Message shown in the password box.
        /// </summary>
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                this.OnPropertyChanged("Text");
            }
        }


        // Insecure way to convert
        private static string ConvertToUnsecureString(SecureString securePassword)
        {
            if (securePassword == null)
                throw new ArgumentNullException("securePassword");

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        


        /// <summary>
        /// Created on first read and reused. CanExecute is always true, so checks happen inside the
        /// action.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // PasswordBox.Password is not a dependency property in WPF, so it
                                // is read here from the control passed as the parameter. Any other
                                // parameter leaves Password as it was. This runs before
                                // validation, so a rejected save still updates Password.
                                if(param != null && param is PasswordBox)
                                {
                                    PasswordBox passwordBox = (PasswordBox)param;
                                    this.Password = passwordBox.Password;
                                }


                                // Whitespace-only Text is rejected with a Message Error.
                                // FocusStart goes false and then true around the message, and
                                // nothing is saved.
                                if ((Text == null || Text.Trim() == ""))
                                {
                                    FocusStart = false;
                                    Message message = new Message() { Title = "Message Error", MessageContents = "Message must be populated." };
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                                    FocusStart = true;
                                    return;
                                }

                                // DatabaseItem is read before the branch, so on a first save it
                                // carries DatabaseID -500.
                                PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider provider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>();
                                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem subitem = this.DatabaseItem;

                                // The id that Insert returns is stored, so the next save on this
                                // instance takes the update branch.
                                if (DatabaseID.HasValue)
                                {
                                    provider.Update(subitem);
                                }
                                else
                                {
                                    DatabaseID = provider.Insert(subitem);
                                }
                                

                                this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.IntegrationWizard.LogicItemSavedEvent>().Publish(DatabaseID.Value);


                                // Only reached on success. Exceptions go to the catch, which shows
                                // a Database Error with the exception text and leaves the popup
                                // and DatabaseID as they were.
                                WindowState = PopupWindowState.Hidden;
                            }
                            catch (Exception ex)
                            {
                                PriraVik.Client.Infrastructure.Message exmessage = new PriraVik.Client.Infrastructure.Message() { Title = "Database Error", MessageContents = "Error saving logic item: " + ex.Message };
                                this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(exmessage);
                            }                            
                        },
                        param => true);
                }
                return this._SaveCommand;
            }
        }



        #region Database and Item.

        /// <summary>
        /// Builds the stored record. Null ids become -500, Item and Name are evaluated now,
        /// JoinType is AutoAdd and ItemType is Action.
        /// </summary>
        private PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem DatabaseItem
        {
            get
            {
                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem item = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();

                if (this.DatabaseID.HasValue)
                    item.DatabaseID = this.DatabaseID.Value;
                else
                    item.DatabaseID = -500;

                if (this.EventParentID.HasValue)
                    item.EventID = this.EventParentID.Value;
                else
                    item.EventID = -500;

                item.Item = Item;
                item.Name = Name;
                item.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AutoAdd;
                item.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action;

                return item;
            }

        }

        #endregion

        /// <summary>
        /// Hides the popup; all values remain.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand(
                        param =>
                        {
                            WindowState = PopupWindowState.Hidden;
                        },
                        param => true);
                }
                return this._CancelCommand;
            }
        }

        /// <summary>
        /// Empties Text, Title and Password; ListeningID and DatabaseID keep their values.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand(
                        param =>
                        {
                            FocusStart = false;

                            Text = "";
                            Title = "";
                            Password = "";

                            FocusStart = true;
                        },
                        param => true);
                }
                return this._ClearCommand;
            }
        }
        public string Password 
        { 
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
                this.OnPropertyChanged("Password");

            }
        }
        /// <summary>
        /// These ids raise no change notification.
        /// </summary>
        public int? DatabaseID { get => _DatabaseID; set => _DatabaseID = value; }
        public int? EventParentID { get => _EventParentID; set => _EventParentID = value; }
        public string Title 
        { 
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
                this.OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// The getter builds a new PasswordBoxSettings from all four properties, Password included.
        /// The setter ignores other types and restores Message, Title and ListeningID. Password is
        /// not read from the model, so it keeps its current value.
        /// </summary>
        public object Item
        {
            get
            {
                PasswordBoxSettings it = new PasswordBoxSettings();
                
                it.ListeningID = this.ListeningID;
                it.Message = this.Text;
                it.Password = this.Password;
                it.Title = this.Title;
                return it;
            }
            set
            {


                if (value is PasswordBoxSettings)
                {
                    PasswordBoxSettings it = (PasswordBoxSettings)value;
                    this.Text = it.Message;
                    this.Title = it.Title;
                    this.ListeningID = it.ListeningID;
                }



            }
        }


        
        public Type ItemType
        {
            get { return typeof(PasswordBoxSettings); }
        }

        /// <summary>
        /// The setter discards its value; Text "Enter PIN" gives "Password Box: Enter PIN".
        /// </summary>
        public string Name
        {
            set
            {
                
            }
            get { return "Password Box: " + this.Text; }
        }

        /// <summary>
        /// Reports LogicItem; the stored record's ItemType is set separately in DatabaseItem.
        /// </summary>
        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get { return PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.LogicItem; }
        }

        #endregion

        /// <summary>
        /// Always empty; the blank-Text test in SaveCommand is the only input check.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }
    }
}
