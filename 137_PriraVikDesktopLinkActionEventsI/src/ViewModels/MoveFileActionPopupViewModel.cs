using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System.Windows;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Desktop.Link.ActionEvents.IO.Actions;
using PriraVik.Desktop.Link.ActionEvents.IO.Views;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using System.IO;

namespace PriraVik.Desktop.Link.ActionEvents.IO.ViewModels
{
    /// <summary>
    /// View model for the MoveFileActionPopup.
    /// </summary>
    public class MoveFileActionPopupViewModel : PopupViewModelBase, IMoveFileActionPopupViewModel
    {
        /// <summary>
        /// Object used to server and receive published events.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Reference to the Unity IOC service.
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// Reference to the logger service.
        /// </summary>
        private ILogger _Logger;
        /// <summary>
        /// Reference to the user securiy registry service.
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public MoveFileActionPopupViewModel(IMoveFileActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Copy File Action", "Link IO Actions", "MoveFileActionSettings")
        {
            // The injected services are only stored here. The commands below use the event
            // aggregator and the container.
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Every AppendNameType value is listed, in ascending order of its underlying value, so
            // a value added to the enum shows up in the choice list with no change here.
            this.AppendTextTypes = new List< AppendNameType >();
            foreach (AppendNameType item in Enum.GetValues(typeof(AppendNameType)))
                this.AppendTextTypes.Add( item );
        }

        /// <summary>
        /// Setting this list raises no change notice, so a list assigned after binding will not
        /// reach the view.
        /// </summary>
        public List< AppendNameType > AppendTextTypes { get; set; }
        /// <summary>
        /// Indicates if the original name wil be appended to the beginning of the file name, or the end.
        /// </summary>
        private AppendNameType _AppendTextType;
        /// <summary>
        /// Indicates if the original name wil be appended to the beginning of the file name, or the end.
        /// </summary>
        public AppendNameType AppendTextType
        {
            get 
            {
                return this._AppendTextType; 
            }
            set
            {
                this._AppendTextType = value;
                this.OnPropertyChanged("AppendTextType");
            }
        }
        /// <summary>
        /// Name of the folder to copy the files to.
        /// </summary>
        private string _FolderName;
        /// <summary>
        /// Name of the folder to copy the files to.
        /// </summary>
        public string FolderName
        {
            get
            {
                return this._FolderName;
            }
            set
            {
                this._FolderName = value;
                this.OnPropertyChanged("FolderName");
            }
        }
        /// <summary>
        /// Name of the new file.
        /// </summary>
        private string _NewName;
        /// <summary>
        /// Name of the new file.
        /// </summary>
        public string NewName
        {
            get
            {
                return this._NewName;
            }
            set
            {
                this._NewName = value;
                this.OnPropertyChanged("NewName");
            }
        }
        /// <summary>
        /// Used by the code to present an instance of this window.
        /// </summary>
        public void Show()
        {
            if (this != null)
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }

        /// <summary>
        /// Command to save and exit the window.
        /// </summary>
        private RelayCommand _SaveCommand;
        /// <summary>
        /// Command to save and exit the window.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                    this._SaveCommand = new RelayCommand(param =>
                        {
                            try
                            {
                                // The null test must come before Trim or a null folder would
                                // throw. A name made only of spaces is rejected too.
                                // Directory.Exists is false for any path it cannot confirm on this
                                // machine.
                                if (this.FolderName == null ||
                                    this.FolderName.Trim() == "" ||
                                    !Directory.Exists(this.FolderName))
                                {
                                    // FocusStart is dropped and raised around the message so it
                                    // always passes through false, even when it was already true.
                                    this.FocusStart = false;
                                    Message message = new Message() { Title = "Folder Error", MessageContents = "Folder is either empty or does not exist on the local device." };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                    this.FocusStart = true;
                                    // Nothing is stored and the window stays open, so the user can
                                    // correct the folder.
                                    return;
                                }

                                // The provider is resolved on every save rather than held as a
                                // field.
                                var subItemComponent = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                WizardEventSubItem item = this.DatabaseItem;
                                // A held DatabaseID means the row exists already. After the first
                                // insert the returned ID is kept, so a second save updates that
                                // row instead of adding another.
                                if(this.DatabaseID.HasValue)
                                {
                                    subItemComponent.Update(item);
                                }
                                else
                                {
                                    this.DatabaseID = subItemComponent.Insert(item);
                                }

                                
                                // This is read only after Update or Insert, so listeners receive
                                // the ID of the stored row.
                                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(this.DatabaseID.Value);
                                // The window closes only when storing and publishing both succeed.
                                // Any exception skips this and leaves it open.
                                this.WindowState = PopupWindowState.Closed;
                            }
                            catch (Exception ex)
                            {
                                // The catch covers resolving the provider, storing and publishing.
                                // Only the exception's Message is shown to the user.
                                Message message = new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }, param => true);

                return this._SaveCommand;
            }
        }

        /// <summary>
        /// Gets a WizardEventItem based on this instance.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem item = new WizardEventSubItem();
                // With no ID held, -500 is written in its place. The save command inserts in that
                // case rather than updating.
                if (this.DatabaseID.HasValue)
                    item.DatabaseID = this.DatabaseID.Value;
                else
                    item.DatabaseID = -500;
                if(this.EventParentID.HasValue)
                    item.EventID = this.EventParentID.Value;
                else
                    item.EventID = -500;
                // Item and Name are read at this moment, so the row holds the settings as they
                // stand when saved.
                item.Item = this.Item;
                item.Name = this.Name;
                item.JoinType = SubItemJoinType.NA;
                item.ItemType = SubItemType.Action;
                return item;
            }
        }

        /// <summary>
        /// Command to quit out of the window without saving.
        /// </summary>
        private RelayCommand _CancelCommand;
        /// <summary>
        /// Command to quit out of the window without saving.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                    this._CancelCommand = new RelayCommand(param =>
                        {
                            this.WindowState = PopupWindowState.Closed;
                        }, param => true);

                return this._CancelCommand;
            }
        }

        /// <summary>
        /// Command to reset the settings in the window.
        /// </summary>
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Command to reset the settings in the window.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                    this._ClearCommand = new RelayCommand(param =>
                    {
                        this.FocusStart = false;
                        // Clearing leaves the folder empty, so Save is refused until a folder is
                        // chosen again. The date flag goes back to true and replacing existing
                        // files to false.
                        this.FolderName = "";
                        this.AppendDate = true;
                        this.DeleteIfExists = false;
                        this.FocusStart = true;
                    }, param => true);

                return this._ClearCommand;
            }
        }
        /// <summary>
        /// Indicates if the current date should be added to the end of the file name.
        /// </summary>
        private bool _AppendDate;
        /// <summary>
        /// Indicates if the current date should be added to the end of the file name.
        /// </summary>
        public bool AppendDate
        {
            get
            {
                return this._AppendDate;
            }
            set
            {
                this._AppendDate = value;
                this.OnPropertyChanged("AppendDate");
            }
        }
        /// <summary>
        /// Indicates if delete the file in the new folder if a file with that name exists already.
        /// </summary>
        private bool _DeleteIfExists;
        /// <summary>
        /// Indicates if delete the file in the new folder if a file with that name exists already.
        /// </summary>
        public bool DeleteIfExists
        {
            get
            {
                return this._DeleteIfExists;
            }
            set
            {
                this._DeleteIfExists = value;
                this.OnPropertyChanged("DeleteIfExists");
            }
        }
        /// <summary>
        /// Holds and index into the IntegrationWizardLogicItems records for this record.
        /// </summary>
        private int? _DatabaseID = null;
        /// <summary>
        /// Holds and index into the IntegrationWizardLogicItems records for this record.
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return this._DatabaseID;
            }
            set
            {
                // No change notice is raised. The value decides between insert and update when
                // saving.
                this._DatabaseID = value;
            }
        }

        /// <summary>
        /// Holds and index into the parent Event
        /// </summary>
        private int? _EventParentID = null;
        /// <summary>
        /// Holds and index into the parent Event
        /// </summary>
        public int? EventParentID
        {
            get
            {
                return this._EventParentID;
            }
            set
            {
                this._EventParentID = value;
            }
        }

        /// <summary>
        /// Title for the Logic Item.
        /// </summary>
        private string _Title;
        /// <summary>
        /// Title for the Logic Item.
        /// </summary>
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                this._Title = value;
                this.OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Gets the serialized copy of this item.
        /// </summary>
        public object Item
        {
            get
            {
                // A new settings object is built on every read, so changing the returned object
                // does not change this view model.
                return new FileMoveActionSettings()
                {
                    NewFolder = this.FolderName,
                    AppendDate = this.AppendDate,
                    DeleteExistingFileWithName = this.DeleteIfExists,
                    AppendTextTo = this.AppendTextType,
                    AppendText = this.NewName
                };
            }
            set
            {
                // Any other type, null included, is ignored and leaves every field as it was.
                if (value is FileMoveActionSettings)
                {
                    FileMoveActionSettings item = (FileMoveActionSettings)value;
                    this.FolderName = item.NewFolder;
                    this.AppendDate = item.AppendDate;
                    this.AppendTextType = item.AppendTextTo;
                    this.NewName = item.AppendText;
                    this.DeleteIfExists = item.DeleteExistingFileWithName;
                }
            }
        }

        /// <summary>
        /// Gets the type of the object that was stored that will be returned.
        /// </summary>
        public Type ItemType
        {
            get
            {
                return typeof(FileMoveActionSettings);
            }
        }
        /// <summary>
        /// Gets the name of the item, displayed in the ui. 
        /// </summary>
        public string Name
        {
            get
            {
                // The label follows the folder, so "C:\Out" gives "Copy File to: C:\Out" and a
                // null folder gives "Copy File to: ". Values assigned to this property are
                // discarded.
                return "Copy File to: " + this.FolderName;
            }
            set
            {

            }
        }
        /// <summary>
        /// The type of this item.
        /// </summary>
        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Action;
            }
        }
        /// <summary>
        /// Validation Errors found.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                // This is the same rule the save command applies. An empty string means no error.
                // A folder of "  " gives "Folder `  ` is either empty or does not exist on the
                // local device."
                if (this.FolderName == null ||
                                    this.FolderName.Trim() == "" ||
                                    !Directory.Exists(this.FolderName))
                {
                    return "Folder `" + this.FolderName + "` is either empty or does not exist on the local device.";
                }
                return "";
            }
        }
    }
}
