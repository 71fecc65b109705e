/*
 * Edits one semaphore-file step of an integration wizard event and saves it as a
 * WizardEventSubItem. The user picks or types FileName and chooses an And/Or JoinType. Item packs
 * these two values into a SemaphoreFileSetting, and its setter unpacks one back into the fields.
 * DatabaseItem wraps Item with the IDs, name, join and sub-item type, and SaveCommand inserts or
 * updates that record through IIntegrationWizardEventSubItemProvider. DatabaseID and EventParentID
 * are set from outside: DatabaseID decides whether Save inserts or updates, and a missing
 * EventParentID saves -500 as the EventID. Show opens the popup by publishing this instance.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.IntegrationWizard;
    using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
    using DataHelper.Translation;
    using PriraVik.Desktop.Integration.GUI.Logic;
    using PriraVik.Desktop.Integration.GUI.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using System.IO;
    using DataHelper.ImportTemplate;
    using PriraVik.Client.Infrastructure.Utilities;
    public class EditSemaphoreSettingPopupViewModel : PopupViewModelBase, IEditSemaphoreSettingPopupViewModel, ISubItemControl, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _FileName;
        private string _Description;
        private List<JoinOperation> _Joins;
        /// <summary>
        /// Starts at And, so a new item joins with And until the user or the Item setter changes
        /// it.
        /// </summary>
        private JoinOperation _JoinType = JoinOperation.And;
        private bool _JoinsUsed;        

        
        public EditSemaphoreSettingPopupViewModel(
             IEditSemaphoreSettingPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry): base(view, container, "Edit Semaphore Logic Item", "Link User Interface", "EditSemaphoreConfiguration", PopupWindowState.Closed)
        {
            this.SubItemType = SubItemType.LogicSetting;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            JoinsUsed = true;
            // Capacity 0 only sizes the initial buffer; the list then holds exactly And and Or as
            // the choices offered.
            Joins = new List<JoinOperation>(0);
            Joins.Add(JoinOperation.And);
            Joins.Add(JoinOperation.Or);
        }

        public int? DatabaseID { get; set; }
        public int? EventParentID { get; set; }

        public List<JoinOperation> Joins { get { return _Joins; } set { _Joins = value; } }
        public string FileName { get { return _FileName; } set { _FileName = value; OnPropertyChanged("FileName"); } }        
        public bool JoinsUsed { get { return _JoinsUsed; } set { _JoinsUsed = value; OnPropertyChanged("JoinsUsed"); } }
        /// <summary>
        /// Matches the type that Item builds on read and accepts on write.
        /// </summary>
        public Type ItemType { get { return typeof(SemaphoreFileSetting); } }
        public object Item {
            get
            {
                // A new object is built on every read, so editing a returned setting does not
                // change this view model; assign through the setter instead.
                SemaphoreFileSetting newSetting = new SemaphoreFileSetting() {
                    JoinType = JoinType,
                    FileName = FileName,
                };
                return newSetting;
            }
            set
            {
                // Any value that is not a SemaphoreFileSetting is ignored and the current fields
                // stay as they are.
                if(value != null && value is SemaphoreFileSetting)
                {
                    var val = (SemaphoreFileSetting)value;
                    this.FileName = val.FileName;
                    this.JoinType = val.JoinType;
                }
            }
        }

        private ICommand _CancelCommand;        
        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new PriraVik.Client.Infrastructure.RelayCommand(param =>
                {
                    base.WindowState = PopupWindowState.Closed;
                }, param => true));
            }
        }

        private ICommand _SelectFileCommand;
        public ICommand SelectFileCommand
        {
            get
            {
                return _SelectFileCommand ?? (_SelectFileCommand = new PriraVik.Client.Infrastructure.RelayCommand(param =>
                {
                    var openFileDialog = _Container.Resolve<IOpenFileDialogService>();                                       
                    var file = new OpenFile();
                    file.Filter = "All files (*.*)|*.*";
                    file.Title = "Select Semaphore File";
                    file.MultiSelect = false;
                    // The ref argument replaces the OpenFile built above, so the result is read
                    // from what the service returns.
                    openFileDialog.OpenFileDialog(ref file);
                    // If no file is chosen, FileName keeps its old value. If several names come
                    // back, the loop leaves the last one.
                    if (file.FileSelected)
                    {
                        foreach (var val in file.SelectedFileName)
                        {
                            this.FileName = val;
                        }
                    }                    
                }, param => true));
            }
        }

        private ICommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ?? (_ClearCommand = new PriraVik.Client.Infrastructure.RelayCommand(param =>
                {
                    // Clear sets FocusStart to false first, so each click moves it from false to
                    // true.
                    Clear();     
                    FocusStart = true;           
                }, param => true));
            }
        }

        private void Clear()
        {
            FileName = "";
            FocusStart = false;
        }

        private ICommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                return _SaveCommand ?? (_SaveCommand = new PriraVik.Client.Infrastructure.RelayCommand(param =>
                {
                    try
                    {
                        var data = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                        // DatabaseItem builds a new object on each read, so it is read once here
                        // and the same record is used for both the insert or update and the ID.
                        var insertItem = this.DatabaseItem;
                        // An ID set by the caller or by an earlier Save leads to an update.
                        // Otherwise Insert returns the new ID, which is kept so that a second Save
                        // updates instead of inserting again.
                        if (this.DatabaseID.HasValue)
                        {
                            data.Update(insertItem);
                        }
                        else
                        {
                            //make sure we save our database id to the item
                            this.DatabaseID = data.Insert(insertItem);
                        }
                        // Both events carry the same ID whatever the SubItemType is. The popup
                        // closes only if every step above succeeded.
                        _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish((int)this.DatabaseID);
                        _EventAggregator.GetEvent<ActionItemSavedEvent>().Publish((int)this.DatabaseID);
                        base.WindowState = PopupWindowState.Closed;
                    }
                    catch (Exception exc)
                    {
                        // A failure leaves the popup open and shows the exception text. DatabaseID
                        // keeps whatever value was last assigned, so if the insert succeeded and a
                        // publish then failed, a retry updates the record.
                        var msg = new Message()
                        {
                            Title = "Database Error",
                            MessageContents = "Error saving logic item: " + exc.Message
                        };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                    }
                }, param => true));
            }
        }
        public WizardEventSubItem DatabaseItem
        {
            get
            {
                var newItem = new WizardEventSubItem();
                // -500 is written when no ID is held. For example, a new item with EventParentID 7
                // gets DatabaseID -500 and EventID 7.
                if (this.DatabaseID != null)
                {
                    newItem.DatabaseID = (int)this.DatabaseID;
                }
                else
                {
                    newItem.DatabaseID = -500;
                }
                if (this.EventParentID != null)
                {
                    newItem.EventID = (int)this.EventParentID;
                }
                else
                {
                    newItem.EventID = -500;
                }
                newItem.Item = this.Item;
                // Description returns Name, so the saved name depends only on SubItemType:
                // "Semaphore File" for a logic setting and "Delete Semaphore File" for an action
                // setting.
                newItem.Name = this.Description;
                // And maps to SubItemJoinType.AND; a value that matches neither case leaves the
                // item's default join.
                switch (this.JoinType)
                {
                    case JoinOperation.And:
                        newItem.JoinType = SubItemJoinType.AND;
                        break;
                    case JoinOperation.Or:
                        newItem.JoinType = SubItemJoinType.NOT;
                        break;

                }
                // Any other SubItemType leaves ItemType at the WizardEventSubItem default.
                if (this.SubItemType == SubItemType.LogicSetting)
                {
                    newItem.ItemType = SubItemType.LogicSetting;
                }
                else if (this.SubItemType == SubItemType.ActionSetting)
                {
                    newItem.ItemType = SubItemType.ActionSetting;
                }
                return newItem;
            }
        }

        public string ValidationErrors
        {
            get
            {
                // Only the file name is checked, and an empty result means valid. A name made only
                // of whitespace passes.
                if (String.IsNullOrEmpty(this.FileName))
                {
                    return "Semaphore File name empty or missing.";
                }
                return "";
            }
        }
        public SubItemType SubItemType { get; set; }
        public JoinOperation JoinType { get { return _JoinType; } set { _JoinType = value; OnPropertyChanged("JoinType"); } }
        public string Name {
            get
            {
                if (this.SubItemType == SubItemType.ActionSetting)
                {
                    return "Delete Semaphore File";
                }
                else
                {
                    return "Semaphore File";
                }
            }
            set
            {
                // Stores _Description and raises a change notification for Description, but the
                // value read back through Name or Description still comes from SubItemType.
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        public string Description { get { return this.Name; } set { _Description = value; OnPropertyChanged("Description"); } }

        public void Dispose()
        {
            // Goes through the setters, so both properties raise change notifications as they
            // become null.
            this.Description = null;
            this.FileName = null;
        }

        public void Show()
        {
            if (this != null)
            {
                // Hands this instance to whatever subscribes to OpenPopupWindow; this class does
                // not change its own WindowState here.
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }
    }
}
