/*
 * Backs a popup where a user sets the text, font size and color name for a notification-area
 * action, and can try it out before saving. TalkCommand parses the color name and publishes a
 * NotificationAreaPayload with the current text and size on NotificationAreaEvent. SaveCommand
 * checks for non-blank text and builds a WizardEventSubItem around a NotificationAreaTextSettings
 * item. It then inserts or updates that record depending on DatabaseID, publishes the saved id and
 * hides the popup. Item moves the three settings between the model and the bound properties, and
 * ClearCommand returns them to the defaults 12 and "Black".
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
    using System.Windows.Media;
    using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
    using System.Windows.Controls;
    using System.Security;

    /// <summary>
    /// The viewmodel for the notification text box. This lets the user type in a message that gets sent to the notification area.
    /// </summary>
    public class NotificationAreaActionSettingsPopupViewModel : PopupViewModelBase, INotificationAreaActionSettingsPopupViewModel 
    {
        #region Fields

        /// <summary>
        /// Used to publish the popup, notification, message and saved events.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves the sub-item provider on each save.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _Text;
        private RelayCommand _TalkCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Null until the first successful insert; once set, SaveCommand updates instead of
        /// inserting.
        /// </summary>
        private int? _DatabaseID;
        private int? _EventParentID;
        /// <summary>
        /// These defaults match the values ClearCommand restores.
        /// </summary>
        private int _FontSize = 12;
        private string _ColorName = "Black";
        #endregion

        #region Constructor

        /// <summary>
        /// Standard constructor for the notification area popup view model.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public NotificationAreaActionSettingsPopupViewModel(INotificationAreaActionSettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "SCREEN Title!", "Link Screen Events", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Hidden)
        {
            // Subscribes to its own PropertyChanged, so a change of WindowState can be watched.
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            this.PropertyChanged += new PropertyChangedEventHandler(TalkActionPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// When WindowState changes to Shown, FocusStart is set false and a BackgroundWorker sleeps
        /// 100 ms off the UI thread before setting it true again. RunWorkerCompleted is raised on
        /// the context that started the worker, so a change made on the UI thread is set back
        /// there. Changes to other properties, or to other states, do nothing.
        /// </summary>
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
        /// Text that we want to send to the notification area.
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

        /// <summary>
        /// Publishes this instance on OpenPopupWindow for whatever handles popups.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }
        
        /// <summary>
        /// Previews the notification without saving anything. Blank or whitespace text does
        /// nothing. ColorConverter accepts names such as "Black" or hex strings such as "#FF0000",
        /// and throws on a string it cannot parse. Example: Text "Done", FontSize 12 and ColorName
        /// "Black" publish a payload with those values and a black Color.
        /// </summary>
        public ICommand TalkCommand
        {
            get
            {
                if (this._TalkCommand == null)
                {
                    this._TalkCommand = new RelayCommand(
                        param =>
                        {
                            if (Text != null && Text.Trim() != "")
                            {
                                Color color = (Color)ColorConverter.ConvertFromString(_ColorName);
						        NotificationAreaPayload payload = new NotificationAreaPayload();
                                

						        payload.Text = _Text;
						        payload.FontSize = _FontSize;
                                payload.Color = color;


                                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(payload);
                            }
                        },
                        param => true);
                }
                return this._TalkCommand;
            }
        }

        /// <summary>
        /// Created on first read and reused. CanExecute is always true, so validation happens
        /// inside the action.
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
                                // Text such as "  " trims to empty, so the error is shown and
                                // nothing is saved. FocusStart goes false and then true around the
                                // message.
                                if ((Text == null || Text.Trim() == ""))
                                {
                                    FocusStart = false;
                                    Message message = new Message() { Title = "Message Error", MessageContents = "Message must be populated." };
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                                    FocusStart = true;
                                    return;
                                }

                                // DatabaseItem is read before branching, so a first save sends
                                // DatabaseID -500, with EventID taken from EventParentID.
                                PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider provider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>();
                                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem subitem = this.DatabaseItem;

                                // The id returned by Insert is kept, so later saves on this
                                // instance update that row.
                                if (DatabaseID.HasValue)
                                {
                                    provider.Update(subitem);
                                }
                                else
                                {
                                    DatabaseID = provider.Insert(subitem);
                                }
                                

                                this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.IntegrationWizard.LogicItemSavedEvent>().Publish(DatabaseID.Value);


                                // Reached only after a successful save. Any exception above goes
                                // to the catch, which reports it as a Database Error and leaves
                                // the popup and DatabaseID unchanged.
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
        /// The record handed to the provider. Null ids become -500, and Item and Name are read now
        /// from the current settings. JoinType is AutoAdd and ItemType is Action.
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
        /// Hides the popup and keeps all edited values.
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
        /// Restores the field-initializer defaults; DatabaseID and EventParentID are left alone.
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
                            FontSize = 12;
                            ColorName = "Black";

                            FocusStart = true;
                        },
                        param => true);
                }
                return this._ClearCommand;
            }
        }
        public int? DatabaseID { get => _DatabaseID; set => _DatabaseID = value; }
        public int? EventParentID { get => _EventParentID; set => _EventParentID = value; }

        /// <summary>
        /// The getter returns a fresh NotificationAreaTextSettings on each read. The setter ignores
        /// values of other types and copies Message, FontSize and ColorName back through the
        /// notifying setters.
        /// </summary>
        public object Item
        {
            get
            {
                NotificationAreaTextSettings it = new NotificationAreaTextSettings();
                it.ColorName = this.ColorName;
                it.FontSize = this.FontSize;
                it.Message = this.Text;
                return it;
            }
            set
            {


                if (value is NotificationAreaTextSettings)
                {
                    NotificationAreaTextSettings it = (NotificationAreaTextSettings)value;
                    this.Text = it.Message;
                    this.FontSize = it.FontSize;
                    this.ColorName = it.ColorName;
                }



            }
        }


        public Type ItemType
        {
            get { return typeof(NotificationAreaTextSettings); }
        }

        /// <summary>
        /// The setter discards its value; Text "Done" gives "Notify Text: Done".
        /// </summary>
        public string Name
        {
            set
            {
                
            }
            get { return "Notify Text: " + this.Text; }
        }

        /// <summary>
        /// Reports LogicItem; DatabaseItem sets ItemType on the stored record separately.
        /// </summary>
        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get { return PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.LogicItem; }
        }

        #endregion

        /// <summary>
        /// Always empty; input is checked only by the blank-text test in SaveCommand.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }

        /// <summary>
        /// Font size of the notification text.
        /// </summary>
        public int FontSize { get => _FontSize; set { this._FontSize = value; this.OnPropertyChanged("FontSize"); } }
        /// <summary>
        /// Stored as a name. It becomes a Color only when TalkCommand runs, and Item saves the name
        /// itself.
        /// </summary>
        public string ColorName { get => _ColorName; set { this._ColorName = value; this.OnPropertyChanged("ColorName"); } }
    }
}
