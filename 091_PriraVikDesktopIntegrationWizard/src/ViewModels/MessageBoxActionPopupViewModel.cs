/*
 * Backs a popup where a user sets up a message box action: a title, the message text, and a field
 * to focus, picked from a list that starts with a "Select Field" entry. Item packs these values
 * into a MessageBox model. Setting Item unpacks one back into the bound properties and matches the
 * focus field by FieldName. SaveCommand checks that Text is not blank and wraps Item, DatabaseID
 * and EventParentID into a WizardEventSubItem. It then inserts or updates that record through a
 * provider resolved from the container, publishes the saved id and hides the popup. DatabaseID
 * decides between insert and update, so it must be set before an existing item is saved.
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
    using System.Collections.Generic;
    using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
    using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
    using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
    using System.Windows.Controls;
    using System.Security;

    /// <summary>
    /// ViewModel for the message box to be displayed on an event.
    /// </summary>
    public class MessageBoxActionPopupViewModel : PopupViewModelBase, IMessageBoxActionPopupViewModel 
    {
        #region Fields

        /// <summary>
        /// Kept from the constructor and used to publish the popup, message and saved events.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used at save time to resolve the sub-item provider.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        
        /// <summary>
        /// The leading "Select Field" entry, built once in LoadFields and chosen as the default
        /// Field.
        /// </summary>
        private Field _SelectField;
        private List<Field> _Fields;
        /// <summary>
        /// The currently selected focus field, read by Item when it builds the model.
        /// </summary>
        private Field _Field;
        private string _Text;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Null until the first successful insert; after that, saves update this row.
        /// </summary>
        private int? _DatabaseID;
        /// <summary>
        /// Written into EventID of the stored record, or -500 when it is null.
        /// </summary>
        private int? _EventParentID;
        private string _Title;
        #endregion

        #region Constructor

        /// <summary>
        /// Standard constructor for the message box popup view model.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public MessageBoxActionPopupViewModel(IMessageBoxActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Message Box Setup", "Link Screen Events", "MessageBoxSetupAction", PopupWindowState.Hidden)
        {
            // Title and Text start as empty strings rather than null. LoadFields runs last, so
            // Fields and Field are already set when the constructor returns.
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            this.Title = "";
            this.Text = "";

            this.LoadFields();
        }

        /// <summary>
        /// List for the field picker; its first entry is the "Select Field" item that LoadFields
        /// inserts.
        /// </summary>
        public List<Field> Fields 
        { 
            get
            {
                return _Fields;
            }
            set
            {
                _Fields = value;
                this.OnPropertyChanged("Fields");
            }
        }

        /// <summary>
        /// Builds the picker list from Fields.GetFields, puts the "Select Field" entry at index 0
        /// and selects it. For example, three fields from GetFields give a list of four, with the
        /// select entry first. If anything here throws, the exception is caught and Fields and
        /// Field keep their earlier values.
        /// </summary>
        private void LoadFields()
        {
            try
            {
                _SelectField = new Field();
                _SelectField.FieldName = "NO_FIELD_ID_BECUSE_THIS_IS_SELECT";
                _SelectField.Description = "Select Field";
                _SelectField.FieldType = "textbox";

                List<Field> fields = PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.Fields.GetFields();
                fields.Insert(0, _SelectField);


                this.Fields = fields;
                this.Field = _SelectField;
            }
            catch (Exception)
            {
                
            }
        }
        
        /// <summary>
        /// The setter also raises FieldSelected, so bindings on that name refresh whenever the
        /// selection changes.
        /// </summary>
        public Field Field 
        { 
            get
            {
                return _Field;
            }
            set
            {
                _Field = value;
                this.OnPropertyChanged("Field");
                this.OnPropertyChanged("FieldSelected");

            }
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
        /// Text that we want to show in the message box.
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
        /// Created on first read and reused after that. CanExecute is always true, so all checks
        /// happen inside the action.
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
                                // Whitespace-only text counts as empty: "   " trims to "" and
                                // shows the error without saving. FocusStart goes false and then
                                // back to true around the message, so its value passes through a
                                // change.
                                if ((Text == null || Text.Trim() == ""))
                                {
                                    FocusStart = false;
                                    Message message = new Message() { Title = "Message Error", MessageContents = "Message must be populated." };
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                                    FocusStart = true;
                                    return;
                                }

                                // The provider is resolved on each save. DatabaseItem is read
                                // before the branch, so a first save sends DatabaseID -500.
                                PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider provider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>();
                                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem subitem = this.DatabaseItem;

                                // Insert returns the new id, which is stored, so the next save on
                                // this instance takes the update branch.
                                if (DatabaseID.HasValue)
                                {
                                    provider.Update(subitem);
                                }
                                else
                                {
                                    DatabaseID = provider.Insert(subitem);
                                }
                                

                                // At this point DatabaseID always has a value, either the one
                                // already kept or the one Insert just returned.
                                this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.IntegrationWizard.LogicItemSavedEvent>().Publish(DatabaseID.Value);


                                // The popup is hidden only on success. On an exception, the catch
                                // shows a Database Error with the exception text, and the popup
                                // and DatabaseID stay as they were.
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
        /// Wraps the current settings into the record the provider stores. A null DatabaseID or
        /// EventParentID becomes -500. Item and Name are evaluated here, so they reflect the
        /// current Text, Title and Field. JoinType is AutoAdd and ItemType is Action.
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
        /// Only hides the popup; the edited values stay in the properties.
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
        /// Empties Text and Title but leaves Field and DatabaseID as they are.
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

                            FocusStart = true;
                        },
                        param => true);
                }
                return this._ClearCommand;
            }
        }
        /// <summary>
        /// Plain properties that raise no change notification.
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
        /// The getter builds a new MessageBox on every read from Title, Text and the selected
        /// field's FieldName. When the select entry is chosen, FocusFieldID is that entry's
        /// FieldName.
        /// </summary>
        public object Item
        {
            get
            {
                MessageBox it = new MessageBox();
                it.Title = this.Title;
                it.Message = this.Text;
                it.FocusFieldID = this.Field.FieldName;

                return it;
            }
            set
            {


                // Values of any other type are ignored. Fields are matched on FieldName: if
                // several match, the last one wins, and if none match, Field keeps its current
                // selection.
                if (value is MessageBox)
                {
                    MessageBox it = (MessageBox)value;
                    this.Text = it.Message;
                    this.Title = it.Title;

                    foreach (Field @field in this.Fields)
                    {
                        if (@field.FieldName == it.FocusFieldID)
                        {
                            this.Field = @field;
                        }
                    }
                }



            }
        }


        public Type ItemType
        {
            get { return typeof(MessageBox); }
        }

        /// <summary>
        /// The setter discards its value. The getter derives the name from Text, so Text "Saved"
        /// gives "Display Message: Saved".
        /// </summary>
        public string Name
        {
            set
            {
                
            }
            get { return "Display Message: " + this.Text; }
        }

        /// <summary>
        /// Reports LogicItem for this popup; DatabaseItem sets the stored ItemType separately.
        /// </summary>
        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get { return PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.LogicItem; }
        }

        #endregion

        /// <summary>
        /// Always empty; the only input check is the blank-Text test in SaveCommand.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }
    }
}
