/*
 * Backs a popup that edits one stored wizard event: its description, the listeners that trigger
 * it, and ordered lists of logic and action sub-items. When WindowState changes to Restored, the
 * event named by EventID is loaded and its sub-items are split into three observable lists. The
 * add commands first store a new event through CreateEvent while EventID is still null, then
 * insert sub-items or open their editor controls. Deletions and saved-item notifications come back
 * through the event aggregator, which drives background reloads and mapping cleanup. Save writes
 * the description, the listener and action summaries and the sort order, then closes the window;
 * Dispose removes the subscriptions the constructor added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Action;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// EventID is the state every part of this class shares: LoadEvent reads it, CreateEvent and
    /// SaveCommand fill it, and the add, edit and reload paths attach or fetch sub-items through
    /// it.
    /// </summary>
    public class EditEventPopupViewModel : PopupViewModelBase, IEditEventPopupViewModel, IDisposable
    {
        #region - Private Local Variables -
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        

        // Value Variables
        IEvent _EventType;
        Int32? _EventMappingID;
        Boolean _EventVisible;
        String _Description1;
        /// <summary>
        /// Holds the event's own description. LoadEvent fills it from WizardEvent.Description,
        /// CreateEvent uses it (or a fixed placeholder) for a new event's first listening entry,
        /// and SaveCommand requires it to be non-blank and stores it trimmed.
        /// </summary>
        public String Description1
        {
            get
            {
                return _Description1;
            }
            set
            {
                _Description1 = value;
                OnPropertyChanged("Description1");
            }
        }

        #endregion

        #region - Public Constructors -
        /// <summary>
        /// The base class receives the window title, group text, a key and the initial Closed
        /// state. Nothing is loaded from the database here; the event itself is read later, when
        /// WindowState changes to Restored and WindowLoading runs.
        /// </summary>
        public EditEventPopupViewModel(
            IEditEventPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Link Event Listener", "Link User Interface",
            "EditEventListener", PopupWindowState.Closed)
        {
            // Standard Setup - Services
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Listens to this object's own property changes so that a change of WindowState can
            // trigger LoadEvent; Dispose removes this handler again.
            PropertyChanged += new PropertyChangedEventHandler(WindowLoading);


            // Load Data Items
            LoadLogicTypes();
            // The logic and action type catalogues are built once per view model, and each selects
            // its first entry as the default choice for the add commands.
            LoadActionTypes();

            // Bind Local Variables
            LogicItems = new System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem>();
            // The three sub-item collections must exist before the window opens, because LoadEvent
            // calls Clear on them without a null check; the reload methods recreate them only if
            // they are null.
            ActionItems = new System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem>();
            EventItems = new System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem>();
            LoadEvents();

            _NeedToSave = true;
            CancelMeansDelete = false;


            // Listening for Events
            _EventAggregator.GetEvent<LogicItemSavedEvent>().Subscribe(ReloadLogicActionsItems);
            // Both saved-item events lead to the same reload of the logic and action lists; the
            // integer they carry is accepted, but the reload reads EventID instead.
            // DeleteSubItemComplete publishes IntegrationWizardDeleteEventSubItem itself, so a
            // delete made in this popup also reaches DeleteSubItemMapping.
            _EventAggregator.GetEvent<ActionItemSavedEvent>().Subscribe(ReloadLogicActionsItems);
            _EventAggregator.GetEvent<ReloadEventList>().Subscribe(ReloadListeners);
            _EventAggregator.GetEvent<IntegrationWizardDeleteEventSubItem>().Subscribe(DeleteSubItemMapping);

        }

        /// <summary>
        /// Unsubscribes each of the four aggregator handlers and the WindowState listener. A new
        /// delegate built from the same instance method compares equal to the one that was added,
        /// so each removal finds its match. Any exception is swallowed, so Dispose does not throw
        /// to its caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _EventAggregator.GetEvent<LogicItemSavedEvent>().Unsubscribe(ReloadLogicActionsItems);
                _EventAggregator.GetEvent<ActionItemSavedEvent>().Unsubscribe(ReloadLogicActionsItems);
                _EventAggregator.GetEvent<ReloadEventList>().Unsubscribe(ReloadListeners);
                _EventAggregator.GetEvent<IntegrationWizardDeleteEventSubItem>().Unsubscribe(DeleteSubItemMapping);

                PropertyChanged -= new PropertyChangedEventHandler(WindowLoading);
            }
            catch (Exception) { };
        }

        public Boolean CancelMeansDelete
        {
            get
            {
                return _CancelMeansDelete;
            }
            set
            {
                _CancelMeansDelete = value;
                OnPropertyChanged("CancelMeansDelete");
            }
        }
        Boolean _CancelMeansDelete;

        /// <summary>
        /// Runs for every IntegrationWizardDeleteEventSubItem, including the one
        /// DeleteSubItemComplete publishes after removing a row. Only SaveObjectActionSettings
        /// items lead to any cleanup; other item types, and a null or blank IntegrationUniqueID,
        /// leave the database untouched. The id comparison is an exact, case-sensitive string
        /// match, and every matching mapping is deleted, not just the first.
        /// </summary>
        private void DeleteSubItemMapping(WizardEventSubItem sub)
        {
            // Cannot Gurantee That the user will Save the mapping.
            // Therefore deleting if it was done is the best choice for cleanup.

            if (sub.Item is SaveObjectActionSettings)
            {

                SaveObjectActionSettings s = (SaveObjectActionSettings)sub.Item;

                // Do Nothing If Blank
                if (s.IntegrationUniqueID == null || s.IntegrationUniqueID.Trim() == "")
                    return;


                //Delete If There
                IIntegrationMappingProvider prove = _Container.Resolve<IIntegrationMappingProvider>();
                // Mappings are listed by the parent integration rather than by this event, so a
                // matching child mapping anywhere in IntegrationParentID is removed.
                List<IntegrationChildMapping> tmp = prove.GetMappings(IntegrationParentID);
                foreach (IntegrationChildMapping t in tmp)
                {
                    if (s.IntegrationUniqueID == t.MappingUniqueID)
                    {
                        prove.Delete(t.DatabaseID.Value);
                    }
                }

                


                // Publishing LogicItemSavedEvent sends control into ReloadLogicActionsItems here
                // and into any other subscriber, so the lists are refreshed after the cleanup.
                // This happens only for SaveObjectActionSettings items with a non-blank id.
                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(IntegrationParentID);
            }


        }

        /// <summary>
        /// Refreshes only the listener list, reading the current EventID; the id argument does not
        /// select the event. If EventID is null, DoWork throws, BackgroundWorker captures that, and
        /// RunWorkerCompleted still runs with subs as the empty list, so the status dialog closes
        /// and EventItems stays empty.
        /// </summary>
        private void ReloadListeners(Int32 id)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // The GUID ties the status dialog opened here to the StatusDialogCanceled message that
            // closes it when loading ends.
            String processID = Guid.NewGuid().ToString();
            PriraVik.Client.Infrastructure.Events.OpenStatusEvent stat = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Events",
                Title = "Loading Events",
            };
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(stat);


            IIntegrationWizardEventProvider prov = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider item = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            List<WizardEventSubItem> subs = new List<WizardEventSubItem>();

            if (EventItems == null) EventItems = new System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem>();
            // Clearing happens on the calling thread before the worker starts, so the listener
            // list is empty while the load runs.
            EventItems.Clear();

            bw.DoWork += (s, args) =>
            {
                // Runs on a thread-pool thread; the result is handed to the bound collection only
                // in RunWorkerCompleted, which BackgroundWorker raises through the starting
                // thread's synchronization context.
                subs = item.GetEvent(EventID.Value);
            };

            bw.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });

                // Logic and action rows in the result are skipped here; ReloadLogicActionsItems
                // refreshes those.
                foreach (WizardEventSubItem sub in subs)
                {
                    SubItemType its = sub.ItemType;
                    switch (its)
                    {
                        case SubItemType.LISTENER:
                            EventItems.Add(sub);
                            break;
                    }
                }
            };
            bw.RunWorkerAsync(); 
        }

        /// <summary>
        /// Holds the Type.FullName of a logic type. When it is set before the window opens,
        /// WindowLoading selects that logic type and runs AddNewLogicCommand once the window is
        /// restored; null or blank disables this.
        /// </summary>
        public String LogicItemCreateOnStart
        {
            get
            {
                return _LogicItemCreateOnStart;
            }
            set
            {
                _LogicItemCreateOnStart = value;
                OnPropertyChanged("LogicItemCreateOnStart");
            }
        }
        String _LogicItemCreateOnStart;

        /// <summary>
        /// Acts only when WindowState changes and is now Restored; every other property change,
        /// including this class's own, passes through untouched.
        /// </summary>
        private void WindowLoading(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Restored)
            {
                // LoadEvent runs synchronously on the thread that changed WindowState, before the
                // auto-create step below.
                LoadEvent();

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += (s, args) =>
                {
                    // The worker only waits 100 ms, delaying the auto-create step after LoadEvent
                    // without blocking the calling thread; the completion handler runs back
                    // through the starting thread's context.
                    System.Threading.Thread.Sleep(100);
                };

                bw.RunWorkerCompleted += (s, args) =>
                {
                    if (_LogicItemCreateOnStart != null && _LogicItemCreateOnStart.Trim() != "")
                    {
                        Boolean found = false;
                        // Every logic type is compared by GetType().FullName; if several match,
                        // the last one stays selected. With no match nothing is created and
                        // SelectedLogicItem keeps its earlier value.
                        foreach (ILogicItem log in LogicTypes)
                        {
                            if (log.GetType().FullName == _LogicItemCreateOnStart)
                            {
                                SelectedLogicItem = log;
                                found = true;
                            }
                        }
                        if (found)
                        {
                            // AddNewLogicCommand stores the event first when EventID is still
                            // null, then opens the editor for the selected logic type.
                            AddNewLogicCommand.Execute(null);
                        }
                        
                    }
                };
                bw.RunWorkerAsync();

            }
        }

        RelayCommand _LogicPositionCommand = null;
        /// <summary>
        /// Moves the selected logic row one place up when the parameter text is UP (any case,
        /// surrounding spaces ignored) and one place down for any other value, including null. The
        /// row is removed first, so the index is checked against the shorter list. Example with
        /// rows A, B, C and B selected at index 1: DOWN removes B, the index becomes 2, and
        /// Insert(2) gives A, C, B. For the last row the index equals Count after removal and is
        /// unchanged, so it goes back to the end; UP at index 0 stays at 0.
        /// </summary>
        public ICommand LogicPositionCommand
        {
            get
            {
                if (_LogicPositionCommand == null)
                {
                    _LogicPositionCommand = new RelayCommand(param =>
                    {
                        if (SeleztedLogicItems != null)
                        {
                            Int32 index = LogicItems.IndexOf(SeleztedLogicItems);
                            WizardEventSubItem r = SeleztedLogicItems;
                            // Selection is cleared before the row is removed and restored after it
                            // is reinserted, so the bound selection follows the moved row.
                            SeleztedLogicItems = null;


                            LogicItems.Remove(r);
                            // Position
                            if (param != null && param.ToString().ToUpper().Trim() == "UP")
                            {
                                if (index > 0) index--;
                            }
                            else
                            {
                                if (index < LogicItems.Count) index++;
                            }

                            LogicItems.Insert(index, r);
                            SeleztedLogicItems = r;

                            // Sort indexes are renumbered 10, 20, 30, ... in list order after each
                            // move; they change only in memory until SaveCommand sends sort
                            // positions to the provider.
                            Int32 sort = 10;
                            foreach (WizardEventSubItem item in LogicItems)
                            {
                                item.SortIndex = sort;
                                sort += 10;
                            }
                        }

                    },
                        param => true);
                }
                return _LogicPositionCommand;
            }
        }

        RelayCommand _ActionPositionCommand = null;
        /// <summary>
        /// Same move and renumbering rules as LogicPositionCommand, applied to ActionItems and the
        /// selected action row SelectedAztionItem.
        /// </summary>
        public ICommand ActionPositionCommand
        {
            get
            {
                if (_ActionPositionCommand == null)
                {
                    _ActionPositionCommand = new RelayCommand(param =>
                    {
                        if (SelectedAztionItem != null)
                        {
                            Int32 index = ActionItems.IndexOf(SelectedAztionItem);
                            WizardEventSubItem r = SelectedAztionItem;
                            SelectedAztionItem = null;


                            ActionItems.Remove(r);
                            // Position
                            if (param != null && param.ToString().ToUpper().Trim() == "UP")
                            {
                                if (index > 0) index--;
                            }
                            else
                            {
                                if (index < ActionItems.Count) index++;
                            }

                            ActionItems.Insert(index, r);
                            SelectedAztionItem = r;

                            Int32 sort = 10;
                            foreach (WizardEventSubItem item in ActionItems)
                            {
                                item.SortIndex = sort;
                                sort += 10;
                            }
                        }

                    },
                        param => true);
                }
                return _ActionPositionCommand;
            }
        }

        /// <summary>
        /// Loads the event named by EventID; a null or negative id skips the load and leaves the
        /// lists and descriptions untouched. FocusStart is false during the load and set to true
        /// afterwards, also when nothing was loaded.
        /// </summary>
        private void LoadEvent()
        {
            FocusStart = false;
            if (EventID != null && EventID.HasValue && EventID.Value > -1)
            {
                IIntegrationWizardEventProvider eventprovide = _Container.Resolve<IIntegrationWizardEventProvider>();
                IIntegrationWizardEventSubItemProvider eventIemprovide = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                // Get and GetEvent run synchronously here, on the thread that changed WindowState.
                WizardEvent evt = eventprovide.Get(EventID.Value);
                List<WizardEventSubItem> SubItems = eventIemprovide.GetEvent(EventID.Value);

                

                // Action, logic and listener lists are cleared before they are filled.
                ActionItems.Clear();
                LogicItems.Clear();
                EventItems.Clear();

                // Each sub-item goes to the list of its ItemType, in the order the provider
                // returns them; any other ItemType is dropped.
                foreach (WizardEventSubItem item in SubItems)
                {
                    switch (item.ItemType)
                    {
                        case SubItemType.ACTION:
                            ActionItems.Add(item);
                            break;
                        case SubItemType.LOGIC:
                            LogicItems.Add(item);
                            break;
                        case SubItemType.LISTENER:
                            EventItems.Add(item);
                            break;
                    }
                }

                // Load Event Usages
                IEditingEventType editeventtype = _Container.Resolve<IEditingEventType>();
                // For each listener that matches an event type by ListeningID equal to its
                // UniqueID, the IEditingEventType resolved here receives that type's acting object
                // type and description; with several listeners the last match wins, and listeners
                // without a matching type change nothing.
                foreach (WizardEventSubItem evt1 in EventItems)
                {
                    if (Events.Where(k => k.ListeningID == evt1.UniqueID).Count() > 0)
                    {
                        IEvent evt2 = Events.Where(k => k.ListeningID == evt1.UniqueID).FirstOrDefault();
                        editeventtype.ObjectType = evt2.ActingObjectType;
                        editeventtype.EventName = evt2.Description;

                    }
                }


                // Description receives the stored EventDescriptions value and Description1 the
                // event's Description; only Description1 is validated and saved by SaveCommand.
                Description = evt.EventDescriptions;
                Description1 = evt.Description;
            }
            FocusStart = true;
        }
        
        /// <summary>
        /// Stores a new event only when EventID is null, so calling it before each add has no
        /// effect once the event exists. The new event gets one listening entry whose text is
        /// Description1, or a fixed placeholder when that is null or blank, and belongs to
        /// IntegrationParentID. The id returned by Insert becomes EventID, which the callers then
        /// read through _EventID.Value to attach sub-items.
        /// </summary>
        private void CreateEvent()
        {
            if (EventID.HasValue == false)
            {
                String description = Description1;
                if (description == null || description.Trim() == "")
                {
                    description = "Event Description Not Specified";
                }
                IEditingEventType editEvent = _Container.Resolve<IEditingEventType>();
                IIntegrationWizardEventProvider eventprovide = _Container.Resolve<IIntegrationWizardEventProvider>();
                IIntegrationWizardEventSubItemProvider eventIemprovide = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                Guid g = Guid.NewGuid();
                String guid = g.ToString();

                WizardEvent evt = new WizardEvent();
                evt.Events.Add(new ListeningEventItem { EventDescription = description });
                evt.IntegrationID = IntegrationParentID;
                EventID = eventprovide.Insert(evt);
                // Announces through IntegrationReloadList that the integration's event list should
                // be reloaded now that a new event exists.
                _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");
            }
        }

        private RelayCommand _AddNewEventCommand = null;
        /// <summary>
        /// Adds a listener of the SelectedEvent type and does nothing when no event type is
        /// selected. A fresh settings object is created from SettingType, which
        /// Activator.CreateInstance requires to have a public parameterless constructor. The
        /// listener's UniqueID is the type's ListeningID, the same key LoadEvent uses to match
        /// listeners back to event types.
        /// </summary>
        public ICommand AddNewEventCommand
        {
            get
            {
                if (_AddNewEventCommand == null)
                {
                    _AddNewEventCommand = new RelayCommand(param =>
                    {
                        if (_SelectedEvent != null)
                        {

                            CreateEvent();

                            IIntegrationWizardEventProvider eventprovide = _Container.Resolve<IIntegrationWizardEventProvider>();
                            IIntegrationWizardEventSubItemProvider eventIemprovide = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            WizardEventSubItem subitem = new WizardEventSubItem();
                            subitem.ItemType = SubItemType.LISTENER;
                            subitem.Item = Activator.CreateInstance(_SelectedEvent.SettingType);
                            subitem.Name = _SelectedEvent.Description;
                            subitem.UniqueID = _SelectedEvent.ListeningID;
                            subitem.EventID = _EventID.Value;
                            // The returned database id is written back to the row, because the
                            // edit and delete commands locate rows by DatabaseID.
                            Int32 subid = eventIemprovide.Insert(subitem);

                            subitem.DatabaseID = subid;

                            IEditingEventType editEvent = _Container.Resolve<IEditingEventType>();
                            editEvent.ObjectType = _SelectedEvent.ActingObjectType;
                            editEvent.EventName = _SelectedEvent.Description;


                            // The row is added to EventItems right after insertion; when the type
                            // requires an editor, a listener popup is opened for that row using
                            // its database id, the event id and the parent integration.
                            EventItems.Add(subitem);
                            // Check For Editing Required
                            if (_SelectedEvent.ControlForEditingRequired == true)
                            {
                                // Customized Edit Popup
                                EditEventListenerPopupViewModel pop = _Container.Resolve<EditEventListenerPopupViewModel>();
                                pop.DatabaseID = subid;
                                pop.ParentIntegrationID = _IntegrationParentID;
                                pop.EventID = _EventID.Value;
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(pop);
                            }
                            // ReloadParentIntegrationEvent is published with the integration id
                            // whether or not a popup was opened.
                            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(_IntegrationParentID);
                        }
                    },
                        param => true);
                }
                return _AddNewEventCommand;
            }
        }

        /// <summary>
        /// Builds a fresh list of event types from the container on each call. Unity's ResolveAll
        /// returns only named registrations, so when there are none the default registration is
        /// resolved instead. The list is sorted by Description; any exception is swallowed and
        /// leaves the list as built so far, possibly empty.
        /// </summary>
        private List<IEvent> GetEvents()
        {
            List<IEvent> events = new List<IEvent>();
            try
            {
                foreach (IEvent evt in _Container.ResolveAll<IEvent>())
                    events.Add(evt);

                if (events.Count < 1)
                {
                    IEvent eventset = _Container.Resolve<IEvent>();
                    events.Add(eventset);
                }

                events = events.OrderBy(k => k.Description).ToList();
            }
            catch (Exception) { }
            return events;

        }
        private RelayCommand _EditLogicItemCommand = null;
        /// <summary>
        /// Opens the editor control of each logic type whose SettingType is exactly the runtime
        /// type of the row's Item; a derived type does not match. The control is resolved from the
        /// container by ControlForEditing and used only if it implements ISubItemControl. Item and
        /// DatabaseID are first set to null and only then to the row's values, so the control sees
        /// both changes in that order before Show.
        /// </summary>
        public ICommand EditLogicItemCommand
        {
            get
            {
                if (_EditLogicItemCommand == null)
                {
                    _EditLogicItemCommand = new RelayCommand(param =>
                    {

                        if (param is WizardEventSubItem)
                        {
                            WizardEventSubItem sub = (WizardEventSubItem)param;

                            foreach (ILogicItem log in LogicTypes)
                            {
                                if (log.SettingType == sub.Item.GetType())
                                {
                                    Object newobj = _Container.Resolve(log.ControlForEditing);
                                    if (newobj is ISubItemControl)
                                    {
                                        ISubItemControl nx = (ISubItemControl)newobj;

                                        nx.Item = null;
                                        nx.DatabaseID = null;

                                        nx.Item = sub.Item;
                                        nx.EventParentID = _EventID;
                                        nx.DatabaseID = sub.DatabaseID;
                                        nx.Name = sub.Name;

                                        nx.Show();
                                    }
                                }
                            }
                        }
                    },
                        param => true);
                }
                return _EditLogicItemCommand;
            }
        }

        RelayCommand _DeleteLogicItemCommand = null;
        /// <summary>
        /// The logic, action and listener delete commands all pass the row to DeleteSubItem, which
        /// asks for confirmation and then removes it from whichever list holds it; parameters that
        /// are not WizardEventSubItem are ignored.
        /// </summary>
        public ICommand DeleteLogicItemCommand
        {
            get
            {
                if (_DeleteLogicItemCommand == null)
                {
                    _DeleteLogicItemCommand = new RelayCommand(param =>
                    {
                        if (param is WizardEventSubItem)
                        {
                            WizardEventSubItem sub = (WizardEventSubItem)param;
                            DeleteSubItem(sub);
                            
                        }

                    },
                        param => true);
                }
                return _DeleteLogicItemCommand;
            }
        }

        RelayCommand _DeleteActionItemCommand = null;
        public ICommand DeleteActionItemCommand
        {
            get
            {
                if (_DeleteActionItemCommand == null)
                {
                    _DeleteActionItemCommand = new RelayCommand(param =>
                    {
                        if (param is WizardEventSubItem)
                        {
                            WizardEventSubItem sub = (WizardEventSubItem)param;
                            DeleteSubItem(sub);
                            
                        }

                    },
                        param => true);
                }
                return _DeleteActionItemCommand;
            }
        }

        /// <summary>
        /// The confirmation dialog is shown from the worker's DoWork. result starts as OK, so if
        /// the dialog service throws it stays OK and nothing is deleted; only a Yes answer, checked
        /// in RunWorkerCompleted, deletes the row.
        /// </summary>
        private void DeleteSubItem(WizardEventSubItem s1)
        {
            // Prompt for Delete.
            DialogBox db = new DialogBox()
            {
                Title = "Delete?",
                Message = "Are you sure you want to delete `" + s1.Name + "` and its associated mappings?"
            };
            db.Buttons.Yes = true;
            db.Buttons.No = true;

            DialogBoxStatus result = DialogBoxStatus.OK;

            BackgroundWorker bs = new BackgroundWorker();
            bs.WorkerReportsProgress = true;
            bs.WorkerSupportsCancellation = false;
            bs.DoWork += (s, args) =>
            {
                DialogBoxService service = _Container.Resolve<DialogBoxService>();
                result = service.Show(db);
            };

            bs.RunWorkerCompleted += (s, args) =>
            {
                if (result == DialogBoxStatus.Yes)
                {
                    // The row must already have a database id; rows created through the add
                    // commands receive theirs from the provider's Insert.
                    DeleteSubItemComplete(s1.DatabaseID.Value);
                }
            };
            bs.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the stored row before deleting it, because the deleted row's Item is what the
        /// IntegrationWizardDeleteEventSubItem subscribers, DeleteSubItemMapping among them,
        /// receive. Every row with that DatabaseID is removed from all three lists; the ToList
        /// copies let the collections change while the matches are walked. Example: deleting id 42
        /// held in ActionItems removes it there, finds nothing in the other two lists, then
        /// publishes the row so its mappings are cleaned up.
        /// </summary>
        private void DeleteSubItemComplete(Int32 id)
        {
            IIntegrationWizardEventSubItemProvider provide = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            WizardEventSubItem sitem = provide.Get(id);
            provide.Delete(id);
            if (ActionItems.Where(k => k.DatabaseID == id).Count() > 0)
            {
                foreach (WizardEventSubItem s in ActionItems.Where(k => k.DatabaseID == id).ToList())
                {
                    ActionItems.Remove(s);
                }
            }
            if (EventItems.Where(k => k.DatabaseID == id).Count() > 0)
            {
                foreach (WizardEventSubItem s in EventItems.Where(k => k.DatabaseID == id).ToList())
                {
                    EventItems.Remove(s);
                }
            }
            if (LogicItems.Where(k => k.DatabaseID == id).Count() > 0)
            {
                foreach (WizardEventSubItem s in LogicItems.Where(k => k.DatabaseID == id).ToList())
                {
                    LogicItems.Remove(s);
                }
            }

            _EventAggregator.GetEvent<IntegrationWizardDeleteEventSubItem>().Publish(sitem);
        }

        RelayCommand _DeleteEventItemCommand = null;
        public ICommand DeleteEventItemCommand
        {
            get
            {
                if (_DeleteEventItemCommand == null)
                {
                    _DeleteEventItemCommand = new RelayCommand(param =>
                    {
                        if (param is WizardEventSubItem)
                        {
                            WizardEventSubItem sub = (WizardEventSubItem)param;

                            DeleteSubItem(sub);
                        }

                    },
                        param => true);
                }
                return _DeleteEventItemCommand;
            }
        }

        RelayCommand _EditEventItemCommand = null;
        /// <summary>
        /// Editing is allowed only when some event type has a SettingType equal to the row's Item
        /// type and requires an editing control; a null Item never matches. Then a listener popup
        /// opens for the row's database id, this event and the parent integration; otherwise a
        /// message says the listener cannot be edited.
        /// </summary>
        public ICommand EditEventItemCommand
        {
            get
            {
                if (_EditEventItemCommand == null)
                {
                    _EditEventItemCommand = new RelayCommand(param =>
                    {
                        Boolean canedit = false;

                        if (param is WizardEventSubItem)
                        {
                            WizardEventSubItem sub = (WizardEventSubItem)param;

                            // GetEvents resolves the event types from the container again on each
                            // edit rather than reading the Events list.
                            foreach (IEvent evt in GetEvents())
                            {
                                if (sub.Item != null && evt.SettingType == sub.Item.GetType())
                                {
                                    if (evt.ControlForEditingRequired)
                                    {
                                        canedit = true;
                                    }
                                }
                            }


                            if (canedit)
                            {
                                // Customized Edit Popup
                                EditEventListenerPopupViewModel pop = _Container.Resolve<EditEventListenerPopupViewModel>();
                                pop.DatabaseID = sub.DatabaseID;
                                pop.ParentIntegrationID = IntegrationParentID;
                                pop.EventID = EventID;
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(pop);
                            }
                            else
                            {
                                String message = "The event requires no additional information and cannot be edited.";

                                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message();
                                m.Title = "Can Not Edit";
                                m.MessageContents = message;

                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                            }
                        }
                    },
                        param => true);
                }
                return _EditEventItemCommand;
            }
        }
        private Boolean _NeedToSave;
        private RelayCommand _EditActionItemCommand = null;
        /// <summary>
        /// Same lookup as EditLogicItemCommand over ActionTypes, but the control's Item and
        /// DatabaseID are assigned directly, without first being set to null.
        /// </summary>
        public ICommand EditActionItemCommand
        {
            get
            {
                if (_EditActionItemCommand == null)
                {
                    _EditActionItemCommand = new RelayCommand(param =>
                    {

                        if (param is WizardEventSubItem)
                        {
                            WizardEventSubItem sub = (WizardEventSubItem)param;

                            foreach (IAction log in ActionTypes)
                            {
                                if (log.SettingType == sub.Item.GetType())
                                {
                                    Object newobj = _Container.Resolve(log.ControlForEditing);
                                    if (newobj is ISubItemControl)
                                    {
                                        ISubItemControl nx = (ISubItemControl)newobj;


                                        nx.Item = sub.Item;
                                        nx.EventParentID = _EventID;
                                        nx.DatabaseID = sub.DatabaseID;
                                        nx.Name = sub.Name;
                                        nx.Show();
                                    }
                                }
                            }
                        }
                    },
                        param => true);
                }
                return _EditActionItemCommand;
            }
        }


        // Logic Items
        public List<ILogicItem> LogicTypes
        {
            get
            { return _LogicTypes; }
            set
            {
                _LogicTypes = value;
                OnPropertyChanged("LogicTypes");
            }
        }
        List<ILogicItem> _LogicTypes;

        /// <summary>
        /// The logic type AddNewLogicCommand adds; LoadLogicTypes defaults it to the first type and
        /// WindowLoading may replace it from LogicItemCreateOnStart.
        /// </summary>
        public ILogicItem SelectedLogicItem
        {
            get { return _SelectedLogicItem; }
            set
            {
                _SelectedLogicItem = value;
                OnPropertyChanged("SelectedLogicItem");
            }
        }
        ILogicItem _SelectedLogicItem;
        /// <summary>
        /// Same resolve, fallback and sort steps as GetEvents, for logic types. If even the default
        /// Resolve fails, the catch leaves LogicTypes empty and no type is selected.
        /// </summary>
        private void LoadLogicTypes()
        {
            List<ILogicItem> events = new List<ILogicItem>();
            try
            {
                foreach (ILogicItem evt in _Container.ResolveAll<ILogicItem>())
                    events.Add(evt);

                if (events.Count < 1)
                {
                    ILogicItem eset = _Container.Resolve<ILogicItem>();
                    events.Add(eset);
                }

                events = events.OrderBy(k => k.Description).ToList();
            }
            catch (Exception) { }
            LogicTypes = events;
            if (LogicTypes.Count > 0) SelectedLogicItem = LogicTypes[0];
        }

        /// <summary>
        /// Resolves, sorts and reorders the action types; an exception keeps the actions gathered
        /// up to that point.
        /// </summary>
        private void LoadActionTypes()
        {
            List<IAction> actions = new List<IAction>();
            try
            {
                // The non-generic ResolveAll yields objects, each cast to IAction; an object of
                // another type throws and ends the loop in the catch below.
                foreach (Object act in _Container.ResolveAll(typeof(IAction)))
                    actions.Add((IAction)act);

                if (actions.Count < 1)
                {
                    IAction aset = _Container.Resolve<IAction>();
                    actions.Add(aset);
                }

                actions = actions.OrderBy(k => k.Description).ToList();

                // Bring the save and import actions to the top of the list
                foreach (String top in new String[] { "SAVE VALUES", "IMPORT VALUES" })
                {
                    // Each name is moved to position 0 in turn, so the later one ends up first.
                    // Example: sorted Copy, Import Values, Save Values, Zip becomes Save Values,
                    // Copy, Import Values, Zip, then Import Values, Save Values, Copy, Zip.
                    // Matching uses ToUpper on the description, so case does not matter.
                    List<IAction> found = actions.Where(k => k.Description.ToUpper() == top).ToList();
                    if (found.Count > 0)
                    {
                        actions.RemoveAll(k => k.Description.ToUpper() == top);
                        actions.InsertRange(0, found);
                    }
                }
            }
            catch (Exception) { }
            ActionTypes = actions;
            // The first entry after the reordering becomes the default SelectedActionItem.
            if (ActionTypes.Count > 0) SelectedActionItem = ActionTypes[0];
        }

        /// <summary>
        /// The action type AddNewActionCommand adds; nothing is added while it is null.
        /// </summary>
        public IAction SelectedActionItem
        {
            get { return _SelectedActionItem; }
            set
            {
                _SelectedActionItem = value;
                OnPropertyChanged("SelectedActionItem");
            }
        }
        IAction _SelectedActionItem;
        public List<IAction> ActionTypes
        {
            get { return _ActionTypes; }
            set
            {
                _ActionTypes = value;
                OnPropertyChanged("ActionTypes");
            }
        }
        List<IAction> _ActionTypes;

        public IAction SelectedActionType
        {
            get { return _SelectedActionType; }
            set
            {
                _SelectedActionType = value;
                OnPropertyChanged("SelectedActionType");
            }
        }
        IAction _SelectedActionType;


        /// <summary>
        /// Action rows of the event in display order; LoadEvent and ReloadLogicActionsItems clear
        /// and refill this collection in place, and SaveCommand derives sort positions from its
        /// order.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem> ActionItems
        {
            get { return _ActionItems; }
            set
            {
                _ActionItems = value;
                OnPropertyChanged("ActionItems");
            }
        }
        System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem> _ActionItems;
        public WizardEventSubItem SelectedAztionItem
        {
            get { return _SelectedAztionItem; }
            set
            {
                _SelectedAztionItem = value;
                OnPropertyChanged("SelectedAztionItem");
            }
        }
        WizardEventSubItem _SelectedAztionItem;

        /// <summary>
        /// Listener rows; SaveCommand turns each into a listening entry with its name, UniqueID and
        /// settings.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem> EventItems
        {
            get { return _EventItems; }
            set
            {
                _EventItems = value;
                OnPropertyChanged("EventItems");
            }
        }
        System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem> _EventItems;

        public System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem> LogicItems
        {
            get { return _LogicItems; }
            set
            {
                _LogicItems = value;
                OnPropertyChanged("LogicItems");
            }
        }
        System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem> _LogicItems;

        /// <summary>
        /// The selected logic row that LogicPositionCommand moves, as opposed to SelectedLogicItem,
        /// which is a logic type.
        /// </summary>
        public WizardEventSubItem SeleztedLogicItems
        {
            get { return _SeleztedLogicItems; }
            set
            {
                _SeleztedLogicItems = value;
                OnPropertyChanged("SeleztedLogicItems");
            }
        }
        WizardEventSubItem _SeleztedLogicItems;

        /// <summary>
        /// Event types offered for new listeners, filled by LoadEvents in the constructor;
        /// LoadEvent matches stored listeners against it by ListeningID.
        /// </summary>
        public List<IEvent> Events
        {
            get
            {
                return _Events;
            }
            set
            {
                _Events = value;
                base.OnPropertyChanged("Events");
            }
        }
        List<IEvent> _Events;


        /// <summary>
        /// The event type AddNewEventCommand adds; null makes that command do nothing.
        /// </summary>
        public IEvent SelectedEvent
        {
            get
            {
                return _SelectedEvent;
            }
            set
            {
                _SelectedEvent = value;
                base.OnPropertyChanged("SelectedEvent");
            }
        }
        IEvent _SelectedEvent;

        /// <summary>
        /// Fills the event type list used by AddNewEventCommand, sorted by description. The first
        /// type is set through SelectedEvent, which announces it.
        /// </summary>
        private void LoadEvents()
        {
            List<IEvent> events = new List<IEvent>();
            try
            {
                foreach (IEvent evt in _Container.ResolveAll<IEvent>())
                    events.Add(evt);

                if (events.Count < 1)
                {
                    IEvent eventset = _Container.Resolve<IEvent>();
                    events.Add(eventset);
                }

                events = events.OrderBy(k => k.Description).ToList();
            }
            catch (Exception) { }
            Events = events;
            if (Events.Count > 0) SelectedEvent = Events[0];
        }
        


        private RelayCommand _AddNewActionCommand = null;
        /// <summary>
        /// Ensures the event exists, then adds an action of the selected type. A type without an
        /// editing control is inserted at once with a new settings object and the lists are
        /// reloaded from the provider; for a type with a control, only the control is shown with
        /// the event id, and no row is inserted here. Either way ReloadParentIntegrationEvent is
        /// published.
        /// </summary>
        public ICommand AddNewActionCommand
        {
            get
            {
                if (_AddNewActionCommand == null)
                {
                    _AddNewActionCommand = new RelayCommand(param =>
                    {
                        if (SelectedActionItem != null)
                        {
                            CreateEvent();
                            if (SelectedActionItem.ControlForEditing == null)
                            {
                                IIntegrationWizardEventProvider eventprovide = _Container.Resolve<IIntegrationWizardEventProvider>();
                                IIntegrationWizardEventSubItemProvider eventIemprovide = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                WizardEventSubItem subitem = new WizardEventSubItem();
                                subitem.ItemType = SubItemType.ACTION;
                                subitem.Item = Activator.CreateInstance(SelectedActionItem.SettingType);
                                subitem.Name = SelectedActionItem.Description;
                                subitem.EventID = _EventID.Value;
                                // The returned id is not kept; ReloadLogicActionsItems reads the
                                // rows back from the provider.
                                eventIemprovide.Insert(subitem);
                                ReloadLogicActionsItems();
                            }
                            else
                            {
                                Object newobj = _Container.Resolve(SelectedActionItem.ControlForEditing);
                                if (newobj is ISubItemControl)
                                {
                                    ISubItemControl nx = (ISubItemControl)newobj;

                                    nx.EventParentID = _EventID;
                                    nx.Show();

                                }
                            }
                            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(_IntegrationParentID);
                        }
                    },
                        param => true);
                }
                return _AddNewActionCommand;
            }
        }

        private RelayCommand _AddNewLogicCommand = null;
        /// <summary>
        /// Ensures the event exists, then shows the selected logic type's editor with Item and
        /// DatabaseID set to null; if the resolved object is not an ISubItemControl, the lists are
        /// reloaded instead. ReloadParentIntegrationEvent is published in both cases.
        /// </summary>
        public ICommand AddNewLogicCommand
        {
            get
            {
                if (_AddNewLogicCommand == null)
                {
                    _AddNewLogicCommand = new RelayCommand(param =>
                    {
                        if (SelectedLogicItem != null)
                        {
                            CreateEvent();
                            Object newobj = _Container.Resolve(_SelectedLogicItem.ControlForEditing);
                            if (newobj is ISubItemControl)
                            {
                                ISubItemControl nx = (ISubItemControl)newobj;

                                nx.Item = null;
                                nx.DatabaseID = null;
                                nx.EventParentID = _EventID;
                                nx.Show();

                            }
                            else
                            {
                                ReloadLogicActionsItems();
                            }
                            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(_IntegrationParentID);
                        }
                    },
                        param => true);
                }
                return _AddNewLogicCommand;
            }
        }
        /// <summary>
        /// Re-entry guard for ReloadLogicActionsItems: true from the start of a reload until its
        /// worker completes or its setup throws.
        /// </summary>
        Boolean Loading = false;
        /// <summary>
        /// Refreshes logic and action rows from the provider for the current EventID; the id
        /// parameter, defaulted to -1 for direct calls, does not select the event. A call made
        /// while a reload is still pending returns at once and is dropped. With EventID null the
        /// worker leaves items empty, so both lists end up empty; listener rows are not touched.
        /// </summary>
        private void ReloadLogicActionsItems(Int32 id = -1)
        {
            if (Loading == true) return;
            Loading = true;
            try
            {


                if (LogicItems == null) LogicItems = new System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem>();
                // The lists are emptied now and again on completion; the second clear discards
                // anything added to them while the worker ran.
                LogicItems.Clear();

                if (ActionItems == null) ActionItems = new System.Collections.ObjectModel.ObservableCollection<WizardEventSubItem>();
                ActionItems.Clear();

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                String processID = Guid.NewGuid().ToString();
                PriraVik.Client.Infrastructure.Events.OpenStatusEvent stat = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Reloading Event",
                    Title = "Reloading Event",
                };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(stat);


                IIntegrationWizardEventSubItemProvider database = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                List<WizardEventSubItem> items = new List<WizardEventSubItem>();
                bw.DoWork += (s, args) =>
                {
                    try
                    {
                        if (EventID.HasValue)
                        {
                            items = database.GetEvent(EventID.Value);
                        }
                    }
                    catch (Exception) { }
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    // Loading is cleared before the lists are refilled, so later calls are
                    // accepted again.
                    Loading = false;
                    LogicItems.Clear();
                    ActionItems.Clear();
                    // Closes the status dialog opened above by matching its job GUID.
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });

                    foreach (WizardEventSubItem item in items)
                    {
                        if (item.ItemType == SubItemType.LOGIC)
                        {
                            LogicItems.Add(item);
                        }
                        else if (item.ItemType == SubItemType.ACTION)
                        {
                            ActionItems.Add(item);
                        }
                    }
                };
                bw.RunWorkerAsync();
            }
            catch (Exception) { Loading = false; }

        }
        bool _Saved = false;
        RelayCommand _CancelCommand = null;
        /// <summary>
        /// Closes the popup without saving; rows already inserted by the add commands remain in the
        /// database.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        _NeedToSave = false;
                        WindowState = PopupWindowState.Closed;
                    },
                        param => true);
                }
                return _CancelCommand;
            }
        }



        /// <summary>
        /// Holds the event's stored EventDescriptions as loaded by LoadEvent; SaveCommand does not
        /// write it.
        /// </summary>
        public String Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        String _Description;
        RelayCommand _SaveCommand = null;
        /// <summary>
        /// Requires a non-blank Description1; otherwise a message carrying a focus key is shown and
        /// nothing is saved. When EventID is null the event is inserted first, as CreateEvent does.
        /// Then an update is built with one listening entry per listener followed by one Run entry
        /// per action, sort positions are sent for actions and logic rows, the trimmed description
        /// is stored and the window closes. Any exception shows a Save Failed message with the
        /// exception text and keeps the window open.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Check for valid descripiton
                            if (_Description1 == null || _Description1.Trim() == "")
                            {
                                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message();
                                m.Title = "Description Missing";
                                m.MessageContents = "A description is required for the event listener.  Please populate the description now.";
                                m.FocusEventGUID = "TBLink_EvntDesc_20160309";
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                                return;
                            }
                            // Save Event Name
                            if (EventID == null || EventID.HasValue == false)
                            {
                                // Create Event
                                IEditingEventType editEvent = _Container.Resolve<IEditingEventType>();
                                IIntegrationWizardEventProvider eventprovide = _Container.Resolve<IIntegrationWizardEventProvider>();
                                IIntegrationWizardEventSubItemProvider eventIemprovide = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                                Guid g = Guid.NewGuid();
                                String guid = g.ToString();

                                WizardEvent evt = new WizardEvent();
                                evt.Events.Add(new ListeningEventItem { EventDescription = Description1 });
                                evt.IntegrationID = IntegrationParentID;
                                EventID = eventprovide.Insert(evt);
                                _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");
                            }
                            _Saved = true; // Event Was Added.

                            IIntegrationWizardEventProvider eventprovidex = _Container.Resolve<IIntegrationWizardEventProvider>();
                            IIntegrationWizardEventSubItemProvider eventIemproviderx = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                            WizardEvent evtx = new WizardEvent();
                            evtx.IntegrationID = _IntegrationParentID;
                            // CreateDate is set to the local time of this save.
                            evtx.CreateDate = DateTime.Now;
                            evtx.DatabaseID = EventID;
                            foreach (WizardEventSubItem item in EventItems)
                            {
                                evtx.Events.Add(new ListeningEventItem
                                {
                                    EventDescription = item.Name,
                                    EventListeningID = item.UniqueID,
                                    EventSettings = item.Item
                                });
                            }
                            // Action entries carry only a description, "Run: " followed by the row
                            // name, after all listener entries.
                            foreach (WizardEventSubItem item in ActionItems)
                            {
                                evtx.Events.Add(new ListeningEventItem { EventDescription = "Run: " + item.Name });
                            }

                            // Each list is numbered on its own: the in-memory SortIndex values run
                            // 5, 15, 25, ... in list order, and each row is sent to
                            // AdjustSortIndex by its DatabaseID, which must have a value.
                            Int32 index = 5;
                            foreach (WizardEventSubItem item in ActionItems)
                            {
                                item.SortIndex = index;
                                index += 10;
                                eventIemproviderx.AdjustSortIndex(item.DatabaseID.Value, index);
                            }

                            index = 5;
                            foreach (WizardEventSubItem item in LogicItems)
                            {
                                item.SortIndex = index;
                                index += 10;
                                eventIemproviderx.AdjustSortIndex(item.DatabaseID.Value, index);
                            }

                            // Description1 is known to be non-blank here; trimming removes only
                            // surrounding whitespace.
                            evtx.Description = Description1.Trim();
                            eventprovidex.Update(evtx);




                            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(_IntegrationParentID);
                            // The window closes only after the update succeeded and
                            // ReloadParentIntegrationEvent has been published.
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message();
                            m.Title = "Save Failed";
                            m.MessageContents = "The event could not be saved. " + ex.Message;
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                        }
                    },
                        param => true);
                }
                return _SaveCommand;
            }
        }


        /// <summary>
        /// Updates the stored event's date only when the provider also implements IUpdateDate and
        /// EventID has a value; otherwise it does nothing.
        /// </summary>
        private void UpdateDate()
        {
            IIntegrationWizardEventProvider eventprovide = _Container.Resolve<IIntegrationWizardEventProvider>();
            if (eventprovide is IUpdateDate)
            {
                IUpdateDate p1 = (IUpdateDate)eventprovide;
                if(EventID.HasValue) p1.UpdateDate(EventID.Value);
            }
        }

        public Int32? EventListenerID
        {
            get
            {
                return _EventListenerID;
            }
            set
            {
                _EventListenerID = value;
                OnPropertyChanged("EventListenerID");
            }
        }
        Int32? _EventListenerID;

        /// <summary>
        /// Database id of the event being edited; null means it is not stored yet. Set before the
        /// window opens, it selects what LoadEvent loads; CreateEvent and SaveCommand fill it after
        /// inserting.
        /// </summary>
        public Int32? EventID
        {
            get
            {
                return _EventID;
            }
            set
            {
                _EventID = value;
                OnPropertyChanged("EventID");
            }
        }
        Int32? _EventID;


        /// <summary>
        /// The owning integration, used when inserting the event, in DeleteSubItemMapping's mapping
        /// lookup and as the payload of the reload events.
        /// </summary>
        public Int32 IntegrationParentID
        {
            get
            {
                return _IntegrationParentID;
            }
            set
            {
                _IntegrationParentID = value;
                OnPropertyChanged("IntegrationParentID");
            }
        }
        Int32 _IntegrationParentID;

        public IEvent EventType
        {
            get { return _EventType; }
            set { _EventType = value; OnPropertyChanged("EventType"); }
        }

        public Int32? EventMappingID
        {
            get { return _EventMappingID; }
            set { _EventMappingID = value; OnPropertyChanged("EventMappingID"); }

        }
        #endregion
    }
}
