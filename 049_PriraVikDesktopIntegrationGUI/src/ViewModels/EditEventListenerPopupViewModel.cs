/*
 * Drives a popup that edits the settings of one stored event sub item. Setting WindowState to Open
 * raises PropertyChanged, whose handler runs LoadEvent: it fetches the sub item by DatabaseID,
 * picks the registered IEvent whose SettingType matches the stored item's type, and SetEvent
 * resolves that event's editing control from the container and exposes it as EventSubControl and
 * EventContent. SaveCommand validates the control, builds a new WizardEventSubItem from
 * DatabaseID, EventID and the control's Item, and passes it to the sub item provider's Update.
 * Save and Cancel both close the popup and publish ReloadEventList. DatabaseID and EventID must be
 * assigned before the popup is opened and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Views;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Handles events
    /// </summary>
    public class EditEventListenerPopupViewModel : PopupViewModelBase, IEditEventListenerPopupViewModel, IDisposable
    {
        #region Private member variables
        /// <summary>
        /// Holds instance of IEventAggregator type. Instance will be configured by Dependency injection container
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// Holds instance of IUnityContainer type. Instance will be configured by Dependency injection container
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// Holds instance of ILogger type. Instance will be configured by Dependency injection container
        /// </summary>
        private ILogger _Logger;

        /// <summary>
        /// Holds instance of IUserSecurityPermissions type. Instance will be configured by Dependency injection container
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Holds parent integration ID for this action
        /// </summary>
        private int _ParentIntegrationID;
        /// <summary>
        /// Holds Database ID for this action
        /// </summary>
        private int? _DatabaseID;

        /// <summary>
        /// Event type e.g. Timer based event
        /// </summary>
        private IEvent _EventType;

        /// <summary>
        /// Backing store for event sub control
        /// </summary>
        private ISubItemControl _EventSubControl;

        /// <summary>
        /// Backing store for event content
        /// </summary>
        private System.Windows.Controls.UserControl _EventContent;

        /// <summary>
        /// Holds clear command
        /// </summary>
        private RelayCommand _ClearCommand;

        /// <summary>
        /// Read with .Value in SaveCommand, so it must hold a value before saving; a null here
        /// surfaces as the "Error saving event" message.
        /// </summary>
        private int? _EventID;
        /// <summary>
        /// Filled by LoadEvent from the matched event's description and raised to the view through
        /// PropertyChanged.
        /// </summary>
        private string _Description;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for view model
        /// </summary>
        /// <param name="view">View instance - each view model will have view instance</param>
        /// <param name="eventaggregator">Event aggregator - Dependency injection will fill this</param>
        /// <param name="container">The dependency injection container</param>
        /// <param name="logger">The logger</param>
        /// <param name="securityRegistry">Security registry</param>
        public EditEventListenerPopupViewModel(IEditEventListenerPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Link Event", "Link User Interface", "EditEventListener", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Subscribing to its own PropertyChanged is how opening the popup triggers loading;
            // without it the editor would never show the stored settings.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(EditEventListenerPopupViewModel_PropertyChanged);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose method 
        /// </summary>
        public void Dispose()
        {
            // Exceptions are caught so that disposing never throws out of the caller's cleanup
            // path.
            try
            {
                // A new delegate instance removes the earlier subscription because delegates
                // compare equal when their target and method match.
                this.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(EditEventListenerPopupViewModel_PropertyChanged);
                if (this.EventSubControl != null)
                {
                    // The sub control comes from the container in SetEvent, so it is disposed here
                    // only when it implements IDisposable.
                    if (this.EventSubControl is IDisposable)
                    {
                        ((IDisposable)this.EventSubControl).Dispose();
                    }
                }
            }
            catch (Exception)
            { }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Responsible for handling property changes at run time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditEventListenerPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only WindowState changes are handled; every reopen runs LoadEvent again, while
            // closing resets nothing, so EventType and the controls keep their last values.
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Open)
                {
                    this.LoadEvent();
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets event type
        /// </summary>
        public IEvent EventType
        {
            get
            {
                return _EventType;
            }
            set
            {
                this._EventType = value;
                this.OnPropertyChanged("EventType");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads event
        /// </summary>
        private void LoadEvent()
        {
            // A null or negative DatabaseID, such as -1, skips loading entirely and leaves any
            // values from a previous load in place.
            if (this.DatabaseID.HasValue)
            {
                if (this.DatabaseID.Value > -1)
                {
                    IIntegrationWizardEventProvider wzrdProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
                    IIntegrationWizardEventSubItemProvider dbProvider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                    // Candidate events are sorted by Description, which fixes the order of the
                    // matching loop below.
                    List<IEvent> evts = this.GetEvents();

                    WizardEventSubItem subitem = dbProvider.Get(this.DatabaseID.Value);
                    // Only sub items of type Setting with a non-null Item are loaded into the
                    // editor.
                    if (subitem.ItemType == SubItemType.Setting)
                    {
                        if (subitem.Item != null)
                        {
                            // The loop does not stop at the first match, so when two events share
                            // a SettingType, for example "Daily" and "Hourly", the one later in
                            // description order, "Hourly", ends up as EventType.
                            foreach (IEvent e in evts)
                            {
                                if (subitem.Item != null && e.SettingType == subitem.Item.GetType())
                                {
                                    this.EventType = e;
                                    this._Container.Resolve<IEditingEventType>().ObjectType = this.EventType.ActingObjectType;
                                    this.Description = e.Description;
                                }
                            }
                            // Runs even when no event matched; SetEvent then works with whatever
                            // EventType already holds, and does nothing when it is null.
                            this.SetEvent();

                            if (this.EventSubControl != null)
                            {
                                // The stored settings object is handed to the control only after
                                // SetEvent has created it, so the control shows the loaded values.
                                this.EventSubControl.Item = subitem.Item;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is responsible for setting up of event type details and control references.
        /// </summary>
        private void SetEvent()
        {
            // Resolves the editing control for the current EventType; events with
            // ControlForEditingRequired false leave EventSubControl and EventContent as they were.
            if (this.EventType != null)
            {
                try
                {
                    if (this.EventType.ControlForEditingRequired == true)
                    {
                        // ControlForEditing is a type, so the container builds a new instance on
                        // each load according to its registration.
                        object control = this._Container.Resolve(this.EventType.ControlForEditing);
                        // A control may play both roles: as ISubItemControl it supplies and
                        // receives the settings Item, and as PopupViewModelBase its View becomes
                        // the displayed content.
                        if (control is ISubItemControl)
                        {
                            EventSubControl = control as ISubItemControl;
                        }

                        if (control is PopupViewModelBase)
                        {
                            // The cast requires the view to be a UserControl; otherwise the
                            // exception is caught below and EventContent keeps its old value.
                            EventContent = (UserControl)((PopupViewModelBase)control).View;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Resolution or cast errors are caught here, so a failed control setup leaves
                    // the popup without a new editor rather than throwing to the caller.
                    string errmsg = ex.Message;
                }

            }
        }

        #endregion

        #region ClearCommand

        /// <summary>
        /// Responsible to reset all fields in this dialog. Support is required from user settings
        /// </summary>
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand(
                        o => // Execute
                        {
                            try
                            {
                                // Clearing goes through reflection: a public method named Clear is
                                // preferred, otherwise a ClearCommand property holding a
                                // RelayCommand is executed. With no sub control, GetType throws
                                // and the catch turns the command into a no-op.
                                var type = this.EventSubControl.GetType();
                                // GetMethod throws AmbiguousMatchException when Clear is
                                // overloaded; the catch below swallows that too, so nothing is
                                // cleared.
                                var method = type.GetMethod("Clear");
                                if (method != null)
                                {
                                    method.Invoke(this.EventSubControl, null);
                                }
                                else
                                {
                                    var property = type.GetProperty("ClearCommand");
                                    if (property != null)
                                    {
                                        // If the property holds something other than a
                                        // RelayCommand, cmd is null and the resulting exception is
                                        // caught.
                                        var cmd = property.GetValue(this.EventSubControl) as RelayCommand;
                                        cmd.Execute(null);
                                    }
                                }

                            }
                            catch (Exception)
                            {
                                // NOTE: Method doesnt exist
                            }
                        },
                        o => // CanExecute
                        {
                            return true;
                        });
                }

                return this._ClearCommand;
            }
        }
        #endregion

        #region Util Methods

        /// <summary>
        /// Get list of all events from tast schednling app - collection is populated from published modules
        /// </summary>
        /// <returns></returns>
        private List<IEvent> GetEvents()
        {
            // Builds the list of selectable events from container registrations; on any exception
            // it returns whatever was collected up to that point.
            List<IEvent> rtnVal = new List<IEvent>();

            try
            {
                // Unity's ResolveAll returns only named registrations.
                foreach (IEvent evt in this._Container.ResolveAll<IEvent>())
                {
                    rtnVal.Add(evt);
                }



                // Falls back to the unnamed default registration when no named events exist, so a
                // single default event can still be matched.
                if (rtnVal.Count < 1)
                {
                    // No events registered in the system, add the default
                    IEvent evt = this._Container.Resolve<IEvent>();
                    rtnVal.Add(evt);
                }

                // order it
                rtnVal = rtnVal.OrderBy(k => k.Description).ToList();

            }
            catch (Exception)
            {

            }

            // The sorted list gives LoadEvent a stable order for matching.
            return rtnVal;
        }

        #endregion

        #region Public member variables
        /// <summary>
        /// Gets or sets event sub control
        /// </summary>
        public ISubItemControl EventSubControl
        {
            get
            {
                return this._EventSubControl;
            }
            set
            {
                this._EventSubControl = value;
                this.OnPropertyChanged("EventSubControl");
            }
        }

        /// <summary>
        /// Gets or sets event content
        /// </summary>
        public UserControl EventContent
        {
            get
            {
                return this._EventContent;
            }
            set
            {
                this._EventContent = value;
                this.OnPropertyChanged("EventContent");
            }
        }

        /// <summary>
        /// Gets or sets database ID
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return this._DatabaseID;
            }
            set
            {
                // Raises no PropertyChanged, and LoadEvent reads it only when the window opens, so
                // it has to be set before WindowState becomes Open.
                this._DatabaseID = value;
            }
        }

        /// <summary>
        /// Gets or sets integration parent ID
        /// </summary>
        public int ParentIntegrationID
        {
            get
            {
                return this._ParentIntegrationID;
            }
            set
            {
                // Stored for callers only; nothing in this class reads it besides the getter.
                this._ParentIntegrationID = value;
            }
        }

        /// <summary>
        /// Gets or sets event ID
        /// </summary>
        public int? EventID
        {
            get
            {
                return this._EventID;
            }
            set
            {
                // Raises no notification; SaveCommand copies it into the saved sub item's EventID.
                this._EventID = value;
            }
        }

        /// <summary>
        /// Gets or sets description
        /// </summary>
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                this.OnPropertyChanged("Description");
            }
        }

        #endregion

        #region CancelCommand

        /// <summary>
        /// Responsible to cancel without saving anything
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand(
                        o => // Execute
                        {
                            // Publishing ReloadEventList on cancel as well as save lets listeners
                            // refresh their event list whichever way the popup closes.
                            this.WindowState = PopupWindowState.Closed;
                            _EventAggregator.GetEvent<ReloadEventList>().Publish(0);
                        },
                        o => // CanExecute
                        {
                            return true;
                        });
                }

                return this._CancelCommand;
            }
        }
        #endregion

        #region SaveCommand

        /// <summary>
        /// Responsible to save settings and close the popup window
        /// </summary>
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand(
                        o => // Execute
                        {
                            try
                            {
                                // Non-empty validation errors from the sub control are shown as a
                                // message and the method returns, leaving the popup open for
                                // correction.
                                if ((this.EventSubControl != null) && (this.EventSubControl.ValidationErrors.Length > 0))
                                {
                                    // NOTE: Show error message
                                    Message msg = new Message();
                                    msg.Title = "Error";
                                    msg.MessageContents = this.EventSubControl.ValidationErrors;
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);

                                    return;
                                }

                                var providerEvent = this._Container.Resolve<IIntegrationWizardEventProvider>();
                                var provider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                WizardEventSubItem subitem;
                                subitem = new WizardEventSubItem();
                                // Calling .Value on a null DatabaseID or EventID throws
                                // InvalidOperationException, which the catch below reports instead
                                // of saving.
                                subitem.DatabaseID = this._DatabaseID.Value;
                                subitem.EventID = this.EventID.Value;
                                subitem.ItemType = SubItemType.Setting;

                                // Without a sub control, Item becomes a fresh instance of the
                                // event's SettingType made through its parameterless constructor;
                                // a null EventType throws and is reported by the catch.
                                if (this.EventSubControl != null)
                                {
                                    subitem.Item = this.EventSubControl.Item;
                                }
                                else
                                {
                                    subitem.Item = Activator.CreateInstance(this.EventType.SettingType);
                                }
                                // The sub item Name is taken from the control only when one
                                // exists; otherwise it stays at the new object's default.
                                if (this.EventSubControl != null)
                                    subitem.Name = EventSubControl.Name;

                                // The popup closes and the reload event is published only after
                                // Update returns; a failing update keeps the window open and shows
                                // the error.
                                provider.Update(subitem);

                                this.WindowState = PopupWindowState.Closed;
                               _EventAggregator.GetEvent<ReloadEventList>().Publish(0);
                            }
                            catch (Exception exa)
                            {
                                // Save failures are shown through DisplayMessageEvent with the
                                // exception text rather than thrown to the command caller.
                                Message msg = new Message();
                                msg.Title = "Error saving event";
                                msg.MessageContents = exa.Message;
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                            }

                        },
                        o => // CanExecute
                        {
                            return true;
                        });
                }

                return this._SaveCommand;
            }
        }
        #endregion
    }
}
