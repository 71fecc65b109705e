using System;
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
    /// View model for the CheckWatchFolderForFilesActionEvent.
    /// </summary>
    public class WatchFolderEventSettingsPopupViewModel : PopupViewModelBase, IWatchFolderEventSettingsPopupViewModel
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
        public WatchFolderEventSettingsPopupViewModel(IWatchFolderEventSettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Check Folder For Files", "Link IO Actions", "CheckWatchFolderForFilesLink")
        {
            // The injected services are only stored here. The commands below use the event
            // aggregator and the container.
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Folder to watch.
        /// </summary>
        private string _FolderName;
        /// <summary>
        /// Folder to watch.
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
                // Raising the change notice lets the bound text box and the Name label read the
                // new folder.
                this.OnPropertyChanged("FolderName");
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
                                // throw. Blank names fail, and so does any path Directory.Exists
                                // cannot confirm on this machine.
                                if (this.FolderName == null ||
                                    this.FolderName.Trim() == "" ||
                                    !Directory.Exists(this.FolderName))
                                {
                                    // FocusStart goes to false and back to true around the
                                    // message, so it changes even when it was already true.
                                    this.FocusStart = false;
                                    Message message = new Message() { Title = "Folder Error", MessageContents = "Folder is either empty or does not exist on the local device." };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                    this.FocusStart = true;
                                    // Nothing is stored and the window stays open for correction.
                                    return;
                                }

                                var subItemComponent = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                WizardEventSubItem item = this.DatabaseItem;
                                // A held ID means update. Otherwise the ID returned by Insert is
                                // kept, so saving again does not add a second row.
                                if(this.DatabaseID.HasValue)
                                {
                                    subItemComponent.Update(item);
                                }
                                else
                                {
                                    this.DatabaseID = subItemComponent.Insert(item);
                                }
                                
                                // Listeners receive the ID of the row just stored.
                                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(this.DatabaseID.Value);
                                // The window closes only on success. An exception leaves it open.
                                this.WindowState = PopupWindowState.Closed;
                            }
                            catch (Exception ex)
                            {
                                // Failures while resolving, storing or publishing all end here,
                                // and only the exception's Message is shown.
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
                // With no ID, -500 is written in its place. Save then inserts instead of updating.
                if (this.DatabaseID.HasValue)
                    item.DatabaseID = this.DatabaseID.Value;
                else
                    item.DatabaseID = -500;
                if(this.EventParentID.HasValue)
                    item.EventID = this.EventParentID.Value;
                else
                    item.EventID = -500;
                // The settings and label are taken as they are at save time.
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
                        // After clearing, the folder is empty and Save is refused until a folder
                        // is entered again.
                        this.FolderName = "";
                        this.FocusStart = true;
                    }, param => true);

                return this._ClearCommand;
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
                // No change notice is raised. The value picks insert or update when saving.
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
                // A fresh settings object is built on each read, so editing it does not change
                // FolderName.
                return new WatchFolderSettings()
                {
                    Folder = this.FolderName
                };
            }
            set
            {
                // Values of any other type, and null, are ignored and the folder is left
                // unchanged.
                if (value is WatchFolderSettings)
                {
                    this.FolderName = ((WatchFolderSettings)value).Folder;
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
                return typeof(WatchFolderSettings);
            }
        }
        /// <summary>
        /// Gets the name of the item, displayed in the ui. 
        /// </summary>
        public string Name
        {
            get
            {
                // For example, "D:\In" gives "Watch Folder: D:\In" and a null folder gives "Watch
                // Folder: ". Assigned values are discarded.
                return "Watch Folder: " + this.FolderName;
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
                // This is the same test the save command uses. An empty string means the folder
                // passes.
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
