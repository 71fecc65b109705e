/*
 * A popup editor for a field action that sends a scale reading to one chosen screen field, with an
 * option to report scale errors. At construction it loads a list of weight-related fields headed
 * by a placeholder "Select Field" entry, which is also the starting selection. Assigning Item maps
 * a stored ReadScaleSetFieldAction back onto an entry of that list. SaveCommand refuses to save
 * while the placeholder is selected; otherwise it inserts or updates a WizardEventSubItem through
 * the event sub-item provider, announces the ID and minimizes the popup.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.Models;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    public class ReadScaleActionPopupViewModel : PopupViewModelBase, IReadScaleActionPopupViewModel
    {
        #region Variables
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        Field _SelectField;
        EventItem _SelectEvent;
        List<Field> _Fields;
        bool _DisplayError;
        int? _DatabaseID;
        int? _EventParentID;
        #endregion
        #region Constructor
        /// <summary>
        /// Both IDs start null, so the first save inserts. LoadFields runs here so that Fields and
        /// the placeholder exist before any Item assignment.
        /// </summary>
        public ReadScaleActionPopupViewModel(IReadScaleActionPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Read Scale Set To Screen", "Link Screen Events", "ReadScaleSetItToScreen", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            EventParentID = null;
            DatabaseID = null;
            LoadFields();
        }
        #endregion
        #region ISubItemControl
        private RelayCommand _SaveCommand = null;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // A missing field selection stops the save. The message is published
                            // between setting FocusStart to false and back to true, and the return
                            // skips the provider, so nothing is written.
                            if (ValidationErrors.Length > 0)
                            {
                                FocusStart = false;
                                Message message = new Message()
                                {
                                    Title = "Field Error",
                                    MessageContents = ValidationErrors
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                FocusStart = true;
                                return;
                            }
                            // The provider is resolved on each save, and a null DatabaseID means
                            // Insert, whose returned ID is kept so that the next save updates the
                            // same record.
                            IIntegrationWizardEventSubItemProvider dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            WizardEventSubItem dbItem = this.DatabaseItem;
                            if (DatabaseID != null)
                                dataProvider.Update(dbItem);
                            else
                                DatabaseID = dataProvider.Insert(dbItem);
                            // The saved ID goes out on the same LogicItemSavedEvent that logic
                            // items use. Any exception skips this and the minimize, and shows a
                            // Database Error message instead.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            WindowState = PopupWindowState.Minimized;
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message()
                            {
                                Title = "Database Error",
                                MessageContents = "Error saving logic item: " + ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    },
                    param => (true));
                return _SaveCommand;
            }
        }
        WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem dbItem = new WizardEventSubItem();
                if (DatabaseID != null)
                    dbItem.DatabaseID = DatabaseID.Value;
                else
                    dbItem.DatabaseID = -500;
                if (EventParentID != null)
                    dbItem.EventID = EventParentID.Value;
                else
                    dbItem.EventID = -500;
                dbItem.Item = Item;
                // Name reads Field.Description, so Field must be non-null here; the validation
                // check earlier in SaveCommand rules out null.
                dbItem.Name = Name;
                // The item is stored as a field action with the Field join type, unlike logic
                // items.
                dbItem.JoinType = SubItemJoinType.Field;
                dbItem.ItemType = SubItemType.FieldAction;
                return dbItem;
            }
        }

        private RelayCommand _ClearCommand = null;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Clear restores the starting state: error reporting off and the
                        // placeholder selected. ValidationErrors then rejects saving until a real
                        // field is picked.
                        DisplayError = false;
                        Field = _SelectField;
                    },
                    param => (true));
                return _ClearCommand;
            }
        }
        private RelayCommand _CancelCommand = null;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Cancel only minimizes, and edits stay in the popup unsaved.
                        WindowState = PopupWindowState.Minimized;
                    },
                    param => (true));
                return _CancelCommand;
            }
        }

        public bool DisplayError { get { return _DisplayError; } set { _DisplayError = value; OnPropertyChanged("DisplayError"); } }
        /// <summary>
        /// Opening works by publishing this instance on OpenPopupWindow for a subscriber to show.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }
        /// <summary>
        /// The name is built from the selected field's description, e.g. a field described as Gross
        /// Weight gives: Read Scale Set To: `Gross Weight`.
        /// </summary>
        public string Name { get { return "Read Scale Set To: `" + Field.Description + "`"; } set { _Name = value; OnPropertyChanged("Name"); } }
        public List<Field> Fields { get { return _Fields; } set { _Fields = value; OnPropertyChanged("Fields"); } }
        string _Name;
        public int? EventParentID { get { return _EventParentID; } set { _EventParentID = value; OnPropertyChanged("EventParentID"); } }
        public SubItemType SubItemType { get { return SubItemType.FieldAction; } }
        public int? DatabaseID { get { return _DatabaseID; } set { _DatabaseID = value; OnPropertyChanged("DatabaseID"); } }
        /// <summary>
        /// The setter also raises FieldSelected, so bindings on that name refresh whenever the
        /// selection changes.
        /// </summary>
        public Field Field { get { return _Field; } set { _Field = value; OnPropertyChanged("Field"); OnPropertyChanged("FieldSelected"); } }
        void LoadFields()
        {
            // Load Fields
            try
            {
                // The placeholder is recognised by reference in ValidationErrors and in Clear, so
                // this single instance must stay both in _SelectField and at the head of Fields.
                _SelectField = new Field();
                _SelectField.FieldName = "NO_FIELD_ID_BECUSE_THIS_IS_SELECT";
                _SelectField.Description = "Select Field";
                _SelectField.FieldType = "textbox";
                List<Field> allFields = Models.Fields.GetFields();
                List<Field> tmpFields = new List<Field>();
                tmpFields.Insert(0, _SelectField);
                foreach (Field @field in allFields)
                {
                    // The match is case-insensitive through ToLower. A description must contain
                    // weight and neither type nor total: Gross Weight is kept, while Weight Type
                    // and Total Weight are dropped.
                    if (@field.Description.ToLower().Contains("weight") && !@field.Description.ToLower().Contains("type") && !@field.Description.ToLower().Contains("total"))
                    {
                        tmpFields.Add(@field);
                    }
                }
                Fields = tmpFields;
                // Starting on the placeholder means a new popup fails validation until a field is
                // chosen.
                Field = _SelectField;
            }
            catch (Exception)
            {
            }
        }
        private Field _Field;

        public object Item
        {
            get
            {
                // Each read builds a new action object from the current selection and the
                // DisplayError flag.
                ReadScaleSetFieldAction fetchList = new ReadScaleSetFieldAction();
                fetchList.Field = Field;
                fetchList.ReportScaleErrors = DisplayError;
                return fetchList;
            }
            set
            {
                // Resetting to the placeholder first means an unmatched or wrong-typed value
                // leaves no earlier selection behind.
                Field = _SelectField;
                // The type check is exact equality with ItemType, so null or any other type,
                // including a subclass, only leaves the reset selection in place.
                if (value != null && value.GetType() == ItemType)
                {
                    ReadScaleSetFieldAction fetchList = (ReadScaleSetFieldAction)value;
                    DisplayError = fetchList.ReportScaleErrors;
                    if (fetchList.Field != null)
                    {
                        // The stored field is matched by FieldName and FieldDataType against the
                        // loaded list, so Field always points at an instance from Fields. With
                        // several matches the last one wins, and with none the placeholder stays.
                        foreach (Field @field in _Fields)
                        {
                            if (fetchList.Field.FieldName == @field.FieldName && fetchList.Field.FieldDataType == @field.FieldDataType)
                                Field = @field;
                        }
                    }
                }
            }
        }

        public Type ItemType { get { return typeof(ReadScaleSetFieldAction); } }
        public string ValidationErrors
        {
            get
            {
                string errors = "";
                // The placeholder comparison is by reference, so only the instance created in
                // LoadFields counts as "no field".
                if (Field == null || Field == _SelectField)
                    errors += "A field must be selected to publish a weight to.\n";
                return errors;
            }
        }
        #endregion
    }
}
