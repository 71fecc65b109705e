/*
 * Backs the popup that sets up a listener: the user picks a screen field, narrowed by a quick
 * search, and an event on that field. LoadFields builds the field list with a "Select Field"
 * placeholder first. It also builds the event pool with a "Select Event" placeholder followed by
 * clones of the items in the resolved event collection. Setting QuickSearch refilters the fields
 * and selects the first match. Setting Field rebuilds Events to suit the field's type and resets
 * Event to the placeholder. Item converts the choice to and from EventFieldListenerSettings.
 * ValidationErrors rejects either placeholder.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Forms;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BusinessObjectExtensions;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ViewModelExtensions;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    public class FieldActionEventListenPopupViewModel : PopupViewModelBase, IFieldActionEventListenPopupViewModel, IViewModel, PriraVik.Client.Infrastructure.IntegrationWizard.ISubItemControl
    {
        

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Placeholder field and event, compared by reference to tell "nothing chosen" apart from a
        /// real choice.
        /// </summary>
        Models.Field _SelectField;
        PriraVik.Client.Infrastructure.IntegrationWizard.EventItem _SelectEvent;
        /// <summary>
        /// LoadFields sets Field before _SelectEvent exists, so the LoadEvents that triggers runs
        /// with a null placeholder. The explicit LoadEvents call below rebuilds the list once both
        /// placeholders exist, and QuickSearch = "" then lists every field.
        /// </summary>
        public FieldActionEventListenPopupViewModel(IFieldActionEventListenPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "FieldActionEvent", "Link Screen Events", "FieldActionEventConfigurationView", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            EventParentID = null;
            DatabaseID = null;
            
            LoadFields();
            LoadEvents();
            QuickSearch="";
        }

        private string _QuickSearch;
        /// <summary>
        /// Every assignment refilters the fields right away, which also resets Field and with it
        /// the event list.
        /// </summary>
        public string QuickSearch { get { return _QuickSearch; } set { _QuickSearch = value; base.OnPropertyChanged("QuickSearch"); UpdateImportFields(); } }
        /// <summary>
        /// Keeps the fields whose description contains every space-separated search word, ignoring
        /// case. For example "first name" keeps "Customer First Name" and drops "First Order". A
        /// blank search keeps every field, placeholder included.
        /// </summary>
        private void UpdateImportFields()
        {
            var tempcurrent = new List<PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.Field>();
            // Assigning "" goes back through the setter, which runs the filter with the empty
            // search, so this call just returns.
            if (QuickSearch == null)
            {
                QuickSearch = "";
                return;
            }
            else
            {
                string[] searchWords = QuickSearch.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);


                foreach (PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.Field fld in _AllFields)
                {
                    if (QuickSearch != null && QuickSearch.Trim() != "" && searchWords.Length > 0)
                    {
                        if (searchWords.All(s => fld.Description.ToLower().Contains(s)))
                        {
                            tempcurrent.Add(fld);
                        }
                    }
                    else
                        tempcurrent.Add(fld);
                }
            }
            Fields = tempcurrent;
            // Selects the first match. When nothing matches, Fields is empty and Field keeps its
            // previous value.
            if (Fields.Count > 0) Field = Fields[0];

        }

        public void Show()
        {

            if (this != null)
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(this);
            }

        }

        public string Name
        {
            get
            {
                // Reads Field and Event directly, so both must be non-null when this is read.
                return "Listen: `" + Field.Description + "`  evt: " + Event.Description;
            }
            set
            {
                _Name = value;
                base.OnPropertyChanged("Name");
            }
        }



        private List<PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.Field> _Fields;
        public List<PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.Field> Fields { get { return _Fields; } set { _Fields = value; base.OnPropertyChanged("Fields"); } }
        private PriraVik.Client.Infrastructure.IntegrationWizard.EventItem _Event;
        /// <summary>
        /// Events is the list bound to the view and rebuilt for each field; _eventList is the full
        /// pool it is filtered from, placeholder included.
        /// </summary>
        private ObservableCollection<PriraVik.Client.Infrastructure.IntegrationWizard.EventItem> _Events;
        private List<PriraVik.Client.Infrastructure.IntegrationWizard.EventItem> _eventList;

        public int? EventParentID
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
                base.OnPropertyChanged("EventParentID");
            }
        }
        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get
            {
                return PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Listener;
            }
        }

        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
                base.OnPropertyChanged("DatabaseID");
            }
        }

        /// <summary>
        /// Also raises FieldSelected, the same notification the Field setter raises.
        /// </summary>
        public PriraVik.Client.Infrastructure.IntegrationWizard.EventItem Event
        {
            get
            {
                return _Event;
            }
            set
            {
                _Event = value;
                base.OnPropertyChanged("Event");
                base.OnPropertyChanged("FieldSelected");

            }
        }

        public ObservableCollection<PriraVik.Client.Infrastructure.IntegrationWizard.EventItem> Events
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

        /// <summary>
        /// Rebuilds Events and resets Event to the placeholder, so any code setting both must set
        /// Field first.
        /// </summary>
        public PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.Field Field
        {
            get
            {
                return _Field;
            }
            set
            {
                _Field = value;
                base.OnPropertyChanged("Field");
                base.OnPropertyChanged("FieldSelected");
                LoadEvents();
            }
        }

        /// <summary>
        /// Runs Clear on the existing collection instead of replacing it, so bindings keep the same
        /// instance.
        /// </summary>
        private void LoadEvents()
        {
            if(this.Events == null)
                this.Events = new ObservableCollection<PriraVik.Client.Infrastructure.IntegrationWizard.EventItem>();
            this.Events.Clear();
            // With no real field chosen, only the placeholder event is offered.
            if (Field == null || Field == _SelectField)
            {
                Events.Add(_SelectEvent);
            }
            else
            {
                // Only events with Publishable false are considered, and they must mention check,
                // button, selection or field. The first keyword found among check, text,
                // selection, button and tab decides which field type is needed.
                foreach (PriraVik.Client.Infrastructure.IntegrationWizard.EventItem item in _eventList.Where(k => k.Publishable == false))
                {
                    string go = item.Description.ToLower();
                    if (go.Contains("check") ||
                        go.Contains("button") ||
                        go.Contains("selection") ||
                        go.Contains("field"))
                    {
                        // Example: "Field Text Changed" passes on "field", has no "check" but has
                        // "text", so it is added only when FieldType contains "text", as in
                        // "textbox".
                        if (item.Description.ToLower().Contains("check"))
                        {
                            if (Field.FieldType.ToLower().Contains("check"))
                                Events.Add(item);
                        }
                        else if (item.Description.ToLower().Contains("text"))
                        {
                            if (Field.FieldType.ToLower().Contains("text"))
                                Events.Add(item);
                        }
                        else if (item.Description.ToLower().Contains("selection"))
                        {
                            if (Field.FieldType.ToLower().Contains("combo"))
                                Events.Add(item);
                        }
                        else if (item.Description.ToLower().Contains("button"))
                        {
                            if (Field.FieldType.ToLower().Contains("button"))
                                Events.Add(item);
                        }
                        else if (item.Description.ToLower().Contains("tab"))
                        {
                            if (Field.FieldType.ToLower().Contains("tab"))
                                Events.Add(item);
                        }
                        else
                        {
                            // An event that passed only on "field" and names none of the type
                            // keywords is offered for every field type.
                            Events.Add(item);
                        }
                    }
                }
            }
            // Every rebuild ends with the placeholder selected, so changing the field always
            // clears the earlier event choice.
            Event = _SelectEvent;
        }
        private void LoadFields()
        {
            try
            {
                // Its FieldType is "textbox", and its fixed FieldName keeps it from matching any
                // field restored through Item.
                _SelectField = new Models.Field();
                _SelectField.FieldName = "NO_FIELD_ID_BECUSE_THIS_IS_SELECT";
                _SelectField.Description = "Select Field";
                _SelectField.FieldType = "textbox";
                List<Models.Field> flds = new List<Models.Field>();
                // Fields.GetFields supplies the real fields, and the placeholder is inserted at
                // index 0 so it is selected first and listed first.
                flds = Models.Fields.GetFields();
                flds.Insert(0, _SelectField);
                _AllFields = flds;
                this.Fields = flds;
                Field = _SelectField;

            }
            catch (Exception ex)
            {
                
            }

            try
            {
                PriraVik.Client.Infrastructure.IntegrationWizard.IIntegrationWizardEventCollection collection = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IIntegrationWizardEventCollection>();
                // A fixed GUID lets the placeholder sit in the pool without matching any real
                // event's EventGUID.
                _SelectEvent = new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem();
                _SelectEvent.Description = "Select Event";
                _SelectEvent.EventGUID = "SELECTEVENTTHATWEARELISTENINGTOTHISISSTATIC";
                _eventList = new List<PriraVik.Client.Infrastructure.IntegrationWizard.EventItem>();
                _eventList.Add(_SelectEvent);
                foreach (PriraVik.Client.Infrastructure.IntegrationWizard.EventItem evt in collection.Items)
                {
                    _eventList.Add(evt.Clone());
                }
                Event = _SelectEvent;
            }
            catch (Exception ex)
            {
                
            }
            
        }

        #region ISubItemControl Members








        public object Item
        {

            get
            {
                // Stores the current selections as they are, placeholders included;
                // ValidationErrors is what catches those.
                Models.EventFieldListenerSettings item = new Models.EventFieldListenerSettings();
                item.Event = this.Event;
                item.Field = this.Field;
                
                
                return item;
            }
            set
            {
                // Resetting first makes a null or foreign value leave an empty selection. Clearing
                // the search restores the full field list before matching.
                Field = _SelectField;
                Event = _SelectEvent;
                QuickSearch = "";
                // Requires the exact type, not a subclass.
                if (value != null && value.GetType() == ItemType)
                {
                    Models.EventFieldListenerSettings item = (Models.EventFieldListenerSettings)value;
                    if (item.Field != null)
                    {
                        foreach (Models.Field @field in _Fields)
                        {
                            // A field matches on both FieldName and FieldDataType; if several
                            // match, the last one in the list wins.
                            if(item.Field.FieldName == @field.FieldName && item.Field.FieldDataType == @field.FieldDataType)
                                Field = @field;
                        }
                    }
                    // Restored after Field because setting Field resets Event. The match by
                    // EventGUID runs over the whole pool, not just the filtered Events.
                    if (item.Event != null)
                    {
                        foreach (PriraVik.Client.Infrastructure.IntegrationWizard.EventItem evt in _eventList)
                        {
                            if (evt.EventGUID == item.Event.EventGUID)
                                Event = evt;
                        }
                    }
                    
                }
            }
        }

        public Type ItemType
        {
            get { return typeof(Models.EventFieldListenerSettings); }
        }


        /// <summary>
        /// Returns one line per missing choice, so both placeholders give two lines; an empty
        /// string means the listener is complete.
        /// </summary>
        public string ValidationErrors
        {
            get 
            {
                string errors = "";
                if (Field == null || Field == _SelectField)
                    errors += "A field must be selected to monitor.\n";
                if (Event == null || Event == _SelectEvent)
                    errors += "An event must be selected to monitor.\n";
                return errors;
            }
        }
        private int? _DatabaseID;
        private int? _EventParentID;
        private string _Name;
        private List<Models.Field> _AllFields;
        private Models.Field _Field;

        /// <summary>
        /// Clearing the search already selects Fields[0]; the check keeps the explicit reselect
        /// from indexing an empty list.
        /// </summary>
        private void Clear()
        {
            this.QuickSearch = "";
            if (_Fields.Count > 0)
            {
                this.Field = Fields[0];
            }
        }
        #endregion
        #region Clear Command
        private RelayCommand _ClearCommand;

        /// <summary>
        /// Created once on first access; it resets the search and selects the first field.
        /// </summary>
        public System.Windows.Input.ICommand ClearCommand
        {

            get
            {

                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                   (param) =>
                   {
                       Clear();
                   },
                    (param) => true);
                }
                return _ClearCommand;
            }

        }
        #endregion

    }
}
