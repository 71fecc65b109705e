/*
 * Backs a popup that sets up a logic step to run an integration: the user picks an integration
 * from MappingOptions, an optional data field narrowed by QuickSearch, and an ordered list of
 * child mappings. Choosing an integration rebuilds AvailableMappings from the mappings loaded for
 * the parent event's integration, and any mapping IDs restored through Item are re-selected at
 * that moment. Item turns the screen state into CallIntegrationSettings and back again. Save and
 * Create New store those settings as a wizard event sub item, announce the save on the event
 * aggregator and hide the popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class CallIntegrationActionPopupViewModel : PopupViewModelBase, ICallIntegrationActionPopupViewModel
	{
		#region Constructors
		public CallIntegrationActionPopupViewModel(ICallIntegrationActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
			: base(view, container, "Run Link Mapping", "Link User Interface", "RunApplication", PopupWindowState.Hidden)
		{
			// _Select is a placeholder row that SetMappings always puts first in AvailableMappings
			// and falls back to as SelectedMapping.
			_Select = new IntegrationChildMapping();
			_Select.Description = "Select Mapping / Call Default";
			_Select.MappingTypeGUID = _Select.MappingName;
			_Select.MappingUniqueID = "";

			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			// _Mappings must exist before LoadIntegrationTypes runs: selecting its first option
			// calls SetMappings, which here finds no loaded mappings and idsToSet still null.
			_Mappings = new List<IntegrationChildMapping>();
			SelectedMappings = new ObservableCollection<IntegrationChildMapping>();
			LoadFields();
			LoadIntegrationTypes();

			// Set last because its setter calls UpdateImportFields, which reads the _AllFields
			// list that LoadFields fills.
			QuickSearch = "";
		}
		#endregion

		#region Commands
		RelayCommand _UpCommand;
		public ICommand UpCommand
		{
			get
			{
				if (_UpCommand == null)
				{
					// Moves the selected row one place earlier: for [A,B,C] with C selected (index
					// 2), removing gives [A,B] and inserting at 1 gives [A,C,B]. The first row is
					// left where it is.
					_UpCommand = new RelayCommand(param =>
					{
						if (SelectedRow != null)
						{
							IntegrationChildMapping toMove = SelectedRow;
							int index = SelectedMappings.IndexOf(toMove);
							if (index == 0)
							{
								return;
							}
							SelectedMappings.Remove(toMove);
							index--;
							// index is at least 1 here, because the zero case has returned.
							if (index < 0)
							{
								index = 0;
							}
							SelectedMappings.Insert(index, toMove);
							// Reassigned after the remove and insert so the moved item is still
							// the selected row.
							SelectedRow = toMove;
						}
					},
					param => { return true; }
					);
				}
				return _UpCommand;
			}
		}

		RelayCommand _DeleteCommand;
		public ICommand DeleteCommand
		{
			get
			{
				if (_DeleteCommand == null)
				{
					_DeleteCommand = new RelayCommand(param =>
					{
						// Takes the row to remove from the command parameter, not from
						// SelectedRow. Parameters of any other type are ignored.
						if (param != null)
						{
							if (param is IntegrationChildMapping)
							{
								IntegrationChildMapping child2Delete = (IntegrationChildMapping)param;
								SelectedMappings.Remove(child2Delete);
							}
						}
					},
					param => { return true; }
					);
				}
				return _DeleteCommand;
			}
		}

		RelayCommand _EditCommand;
		public ICommand EditCommand
		{
			get
			{
				if (_EditCommand == null)
				{
					_EditCommand = new RelayCommand(param =>
					{
						throw new Exception("not implemented");
					},
					param => { return true; }
					);
				}
				return _EditCommand;
			}
		}

		RelayCommand _AddCommand;
		public ICommand AddCommand
		{
			get
			{
				if (_AddCommand == null)
				{
					_AddCommand = new RelayCommand(param =>
					{
						// Adds the combo's current choice once; a mapping already in the list is
						// skipped. SelectedMapping is cleared only after a successful add.
						if (SelectedMapping != null)
						{
							if (!SelectedMappings.Contains(SelectedMapping))
							{
								SelectedMappings.Add(SelectedMapping);
								SelectedMapping = null;
							}
						}
					},
					param => { return true; }
					);
				}
				return _AddCommand;
			}
		}

		RelayCommand _DownCommand;
		public ICommand DownCommand
		{
			get
			{
				if (_DownCommand == null)
				{
					// Moves the selected row one place later: for [A,B,C] with B selected (index
					// 1), removing gives [A,C] and inserting at 2 gives [A,C,B]. The last row is
					// left where it is.
					_DownCommand = new RelayCommand(param =>
					{
						if (SelectedRow != null)
						{
							IntegrationChildMapping toMove = SelectedRow;
							int index = SelectedMappings.IndexOf(toMove);
							if (index == SelectedMappings.Count - 1)
							{
								return;
							}
							SelectedMappings.Remove(toMove);
							index++;
							SelectedMappings.Insert(index, toMove);
							SelectedRow = toMove;
						}
					},
					param => { return true; }
					);
				}
				return _DownCommand;
			}
		}
		#endregion

		#region Properties
		private string _QuickSearch;
		public string QuickSearch
		{
			get { return _QuickSearch; }
			// Every change re-runs the field filter, which can also change the chosen Field.
			set
			{
				_QuickSearch = value;
				OnPropertyChanged("QuickSearch");
				UpdateImportFields();
			}
		}
		#endregion

		#region Destructors
		public void Dispose()
		{
			try
			{
				// After this, SetMappings still works because it skips a null _Mappings.
				_Mappings.Clear();
				_Mappings = null;
			}
			catch (Exception)
			{}
		}
		#endregion

		#region Member Variables
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		#endregion

		#region Private Methods/Functions
		/// <summary>
		/// Rebuilds Fields from _AllFields and keeps those whose lower-cased Description contains
		/// every space-separated word. For example, "  Cust Name " gives ["cust","name"]: "Customer
		/// Name" is kept and "Customer ID" is dropped. The lookup-form entry is filtered like any
		/// other field.
		/// </summary>
		private void UpdateImportFields()
		{
			List<Field> filtered = new List<Field>();
			if (QuickSearch == null)
			{
				// The setter calls back into this method; the second pass takes the else branch
				// and rebuilds the list, so this pass stops here.
				QuickSearch = "";
				return;
			}
			else
			{
				string[] words = QuickSearch.Trim().ToLower().Split(new string[]{ " " }, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (Field fld in _AllFields)
				{
					if (QuickSearch == null || QuickSearch.Trim() == "" || words.Length == 0)
					{
						filtered.Add(fld);
					}
					else if(words.All(s => fld.Description.ToLower().Contains(s)))
					{
						filtered.Add(fld);
					}
				}
			}
			Fields = filtered;
			// Field moves to the first match. When nothing matches, Field keeps its previous value
			// even though it is no longer in Fields.
			if (Fields.Count > 0)
			{
				Field = Fields[0];
			}
		}
		#endregion

		#region Create New Mapping
		RelayCommand _CreateNewCommand;
		public ICommand CreateNewCommand
		{
			get
			{
				if (_CreateNewCommand == null)
				{
					_CreateNewCommand = new RelayCommand(param =>
					{
						try
						{
							IIntegrationMappingProvider mappingprovider = _Container.Resolve<IIntegrationMappingProvider>();
							IIntegrationWizardEventSubItemProvider subitemprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
							IIntegrationWizardEventProvider eventprovider = _Container.Resolve<IIntegrationWizardEventProvider>();
							// Throws when EventParentID is null; the catch below turns that into a
							// message.
							int parentintegrationid = eventprovider.Get(EventParentID.Value).IntegrationID;

							string MappingId = Guid.NewGuid().ToString();

							// The sub item is stored straight away (inserted, or updated when it
							// already exists) with a fresh GUID as its
							// UniqueMappingID. Only then is that GUID handed to the mapping
							// editor, so the step already points at the mapping the editor will
							// create.
							WizardEventSubItem subitem = DatabaseItem;
							CallIntegrationSettings settings = new CallIntegrationSettings();
							// Unlike the Item getter, this puts the new GUID in UniqueMappingID
							// and every selected mapping in AdditionalMappings. For example, with
							// [A,B] selected, UniqueMappingID is the new GUID and
							// AdditionalMappings is [A,B].
							if (Field == _SelectField)
							{
								settings.DataField = "";
							}
							else
							{
								settings.DataField = Field.FieldName;
							}
							settings.ImportGUID = SelectedMappingOption.IntegrationGUID;
							settings.UniqueMappingID = MappingId;
							settings.AdditionalMappings.AddRange(SelectedMappings.Select(k => k.MappingUniqueID));
							settings.DisplayNotFoundError = NotFound;
							subitem.Item = settings;
							if (DatabaseID != null)
							{
								subitemprovider.Update(subitem);
							}
							else
							{
								// After an insert, the returned ID is kept, so a later Save or
								// Create New updates the same row instead of inserting again.
								DatabaseID = subitemprovider.Insert(subitem);
							}

							IntegrationChildMapping selectedmapping = (IntegrationChildMapping)param;
							EditMappingPopupViewModel vm = _Container.Resolve<EditMappingPopupViewModel>();
							IIntegrationService service = _Container.Resolve<IIntegrationService>();
							vm.IntegrationType = this.SelectedMappingOption;
							vm.IntegrationParentID = parentintegrationid;
							vm.DatabaseID = null;
							vm.Batch = false;
							vm.DeleteEventOnCancel = false;
							vm.EventID = null;
							vm.CancelSaveEvent = true;
							_EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

							vm.IntegrationUnqiueID = MappingId;

							// Publishes the parent event's integration ID, whereas Save publishes
							// the sub item's database ID.
							_EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(parentintegrationid);
							WindowState = PopupWindowState.Hidden;
						}
						catch (Exception exe)
						{
							string msg = "Error creating integration mapping: " + exe.Message;
							Message message = new Message { Title = "Creation Error", MessageContents = msg };
							_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
						}
					},
					param => { return true; }
					);
				}
				return _CreateNewCommand;
			}
		}
		#endregion

		#region Integration Mappings for combo
		private void LoadIntegrationTypes()
		{
			// Offers only integrations with process type Full and mapping type None. Selecting the
			// first of them runs SetMappings through the setter. With none, SelectedMappingOption
			// stays null.
			if (MappingOptions == null)
			{
				MappingOptions = new ObservableCollection<IntegrationServiceItem>();
			}
			MappingOptions.Clear();
			IIntegrationService service = _Container.Resolve<IIntegrationService>();
			if (service != null)
			{
				foreach (IntegrationServiceItem item in service.IntegrationItems.Where(k => k.ProcessType == IntegrationProcessType.Full && k.IntegrationMappingType == IntegrationImportExportType.None))
				{
					MappingOptions.Add(item);
				}
			}
			if (MappingOptions.Count > 0)
			{
				SelectedMappingOption = MappingOptions[0];
			}
		}

		IntegrationServiceItem _SelectedMappingOption;
		public IntegrationServiceItem SelectedMappingOption
		{
			get { return _SelectedMappingOption; }
			set
			{
				_SelectedMappingOption = value;
				OnPropertyChanged("SelectedMappingOption");
				// Changing the integration rebuilds the combo list, so mappings of other
				// integration types are never offered.
				SetMappings();
			}
		}
		#endregion

		#region Selected List
		private IntegrationChildMapping _SelectedRow;
		public IntegrationChildMapping SelectedRow
		{
			get { return _SelectedRow; }
			// The setter's method name is "set_SelectedRow", and Substring(4) yields "SelectedRow"
			// as the property name to raise.
			set { _SelectedRow = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		ObservableCollection<IntegrationChildMapping> _SelectedMappings;
		public ObservableCollection<IntegrationChildMapping> SelectedMappings
		{
			get { return _SelectedMappings; }
			set { _SelectedMappings = value;  OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		ObservableCollection<IntegrationServiceItem> _MappingOptions;
		public ObservableCollection<IntegrationServiceItem> MappingOptions
		{
			get { return _MappingOptions; }
			set { _MappingOptions = value; OnPropertyChanged("MappingOptions"); }
		}
		#endregion

		#region Field Data
		Field _SelectField;
		Field _Field;
		public Field Field
		{
			get { return _Field; }
			set { _Field = value; OnPropertyChanged("Field"); }
		}

		List<Field> _AllFields;
		List<Field> _Fields;
		public List<Field> Fields
		{
			get { return _Fields; }
			set { _Fields = value; OnPropertyChanged("Fields"); }
		}

		private Field LookupForm
		{
			get
			{
				// Each call returns a new instance, so LoadFields stores one in _SelectField. The
				// rest of the code compares against that stored instance to detect "no data
				// field".
				return new Field {FieldName = "NO_FIELD_ID_BECUSE_THIS_IS_SELECT", Description = "Use Lookup Form", FieldType = "textbox"};
			}
		}

		private void LoadFields()
		{
			try
			{
				_SelectField = LookupForm;
				// The lookup-form entry goes at index 0, so it is the first field shown and the
				// default selection. If loading fails, the exception is swallowed and _AllFields
				// stays unset.
				List<Field> fields = Models.Fields.GetFields();
				fields.Insert(0, _SelectField);
				_AllFields = fields;
				Field = _SelectField;
			}
			catch (Exception)
			{}
		}
		#endregion

		#region Mapping / Event ID's
		int? _DatabaseID;
		public int? DatabaseID
		{
			get { return _DatabaseID; }
			set { _DatabaseID = value; }
		}

		int? _EventParentID;
		public int? EventParentID
		{
			get { return _EventParentID; }
			// Only a non-null ID reloads the mappings; setting null leaves the current lists
			// unchanged.
			set { _EventParentID = value; if (value != null) { LoadImportMappings(); } }
		}

		public void LoadImportMappings()
		{
			if (EventParentID.HasValue)
			{
				IIntegrationWizardEventProvider evtprovider = _Container.Resolve<IIntegrationWizardEventProvider>();
				IIntegrationMappingProvider mappingprovider = _Container.Resolve<IIntegrationMappingProvider>();

				// Mappings are loaded for the integration that owns the parent event, then
				// narrowed per integration type by SetMappings.
				WizardEvent evt = evtprovider.Get(EventParentID.Value);
				_Mappings = mappingprovider.GetMappings(evt.IntegrationID);
				SetMappings();
			}
			else
			{
				_Mappings = new List<IntegrationChildMapping>();
				SetMappings();
			}
		}

		List<IntegrationChildMapping> _AvailableMappings;
		public List<IntegrationChildMapping> AvailableMappings
		{
			get { return _AvailableMappings; }
			set { _AvailableMappings = value; OnPropertyChanged("AvailableMappings"); }
		}

		IntegrationChildMapping _SelectedMapping;
		public IntegrationChildMapping SelectedMapping
		{
			get { return _SelectedMapping; }
			set { _SelectedMapping = value; OnPropertyChanged("SelectedMapping"); }
		}

		List<IntegrationChildMapping> _Mappings;
		IntegrationChildMapping _Select;
		/// <summary>
		/// Rebuilds AvailableMappings as the placeholder followed by the loaded mappings whose
		/// MappingTypeGUID equals the chosen integration's GUID. Every rebuild resets
		/// SelectedMapping to the placeholder.
		/// </summary>
		private void SetMappings()
		{
			List<IntegrationChildMapping> list = new List<IntegrationChildMapping>();
			list.Add(_Select);
			if (_Mappings != null)
			{
				foreach (IntegrationChildMapping item in _Mappings.Where(k => k.MappingTypeGUID == SelectedMappingOption.IntegrationGUID))
				{
					list.Add(item);
				}
			}
			AvailableMappings = list;
			SelectedMapping = _Select;
			// Re-selects restored IDs, but only those present in the rebuilt list. Because
			// idsToSet persists, they are applied on whichever later rebuild first finds them, for
			// example after EventParentID loads the mappings. Existing entries in SelectedMappings
			// are never removed here.
			if (idsToSet != null)
			{
				foreach (string integrationID in idsToSet)
				{
					if (AvailableMappings.Count(k => k.MappingUniqueID == integrationID) > 0)
					{
						IntegrationChildMapping ichild = AvailableMappings.FirstOrDefault(k => k.MappingUniqueID == integrationID);
						if (!SelectedMappings.Contains(ichild))
						{
							SelectedMappings.Add(ichild);
						}
					}
				}
			}
		}
		#endregion

		#region Clear

		RelayCommand _ClearCommand;
		public ICommand ClearCommand
		{
			get
			{
				if (_ClearCommand == null)
				{
					_ClearCommand = new RelayCommand(param =>
					{
						// Resetting the search rebuilds Fields before Field goes back to the
						// lookup entry. Reselecting the first integration re-runs SetMappings.
						// SelectedMappings is not cleared.
						QuickSearch = "";
						Field = _SelectField;
						if (MappingOptions != null && MappingOptions.Count > 0)
						{
							SelectedMappingOption = MappingOptions[0];
						}
					},
					param => { return true; }
					);
				}
				return _ClearCommand;
			}
		}
		#endregion

		#region Cancel/Save
		RelayCommand _CancelCommand;
		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(param =>
					{
						// Hides the popup without storing anything.
						WindowState = PopupWindowState.Hidden;
					},
					param => { return true; }
					);
				}
				return _CancelCommand;
			}
		}

		private WizardEventSubItem DatabaseItem
		{
			get
			{
				// Builds a fresh sub item on every read from the current screen state through Item
				// and Name. When DatabaseID or EventParentID is null, the same fallback value -500
				// is stored in its place.
				WizardEventSubItem toSave = new WizardEventSubItem();
				if (this.DatabaseID != null)
				{
					toSave.DatabaseID = (int)DatabaseID;
				}
				else
				{
					toSave.DatabaseID = -500;
				}
				if (EventParentID != null)
				{
					toSave.EventID = (int)EventParentID;
				}
				else
				{
					toSave.EventID = -500;
				}
				toSave.Item = Item;
				toSave.Name = Name;
				toSave.JoinType = SubItemJoinType.Default;
				toSave.ItemType = SubItemType.Action;
				return toSave;
			}
		}

		RelayCommand _SaveCommand;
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
							IIntegrationWizardEventSubItemProvider subitemprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
							WizardEventSubItem subitem = DatabaseItem;
							// A null DatabaseID means the item has not been stored yet, so it is
							// inserted; otherwise the existing row is updated.
							if (DatabaseID != null)
							{
								subitemprovider.Update(subitem);
							}
							else
							{
								DatabaseID = subitemprovider.Insert(subitem);
							}
							// Publishes the sub item's ID, which is set by now in both branches,
							// and hides the popup. On an error the catch shows a message and the
							// popup stays open.
							_EventAggregator.GetEvent<LogicItemSavedEvent>().Publish((int)DatabaseID);
							WindowState = PopupWindowState.Hidden;
						}
						catch (Exception exe)
						{
							string msg = "Error saving logic item: " + exe.Message;
							Message message = new Message { Title = "Database Error", MessageContents = msg };
							_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
						}
					},
					param => { return true; }
					);
				}
				return _SaveCommand;
			}
		}
		#endregion

		#region Persisting State
		bool _NotFound;
		public bool NotFound
		{
			get { return _NotFound; }
			set { _NotFound = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		List<string> idsToSet;
		public object Item
		{
			get
			{
				// The first selected mapping becomes UniqueMappingID and the rest, in order,
				// become AdditionalMappings. For example, [A,B,C] gives UniqueMappingID A and
				// AdditionalMappings [B,C]. An empty selection leaves both as the settings
				// object's defaults.
				CallIntegrationSettings s = new CallIntegrationSettings();
				if (Field == _SelectField)
				{
					s.DataField = "";
				}
				else
				{
					s.DataField = Field.FieldName;
				}
				s.ImportGUID = SelectedMappingOption.IntegrationGUID;
				if (SelectedMappings != null && SelectedMappings.Count > 0)
				{
					s.UniqueMappingID = SelectedMappings[0].MappingUniqueID;
					for (int i = 1; i < SelectedMappings.Count; i++)
					{
						s.AdditionalMappings.Add(SelectedMappings[i].MappingUniqueID);
					}
				}
				s.DisplayNotFoundError = NotFound;
				return s;
			}
			set
			{
				if (value != null && value is CallIntegrationSettings)
				{
					CallIntegrationSettings s = (CallIntegrationSettings)value;
					// idsToSet must be filled before SelectedMappingOption is set below, because
					// that setter's SetMappings applies the IDs.
					idsToSet = new List<string>();
					// Field resolution: a blank DataField selects the lookup entry, a name found
					// in Fields selects that field, and an unknown name longer than 4 characters
					// becomes a new field. Anything else falls back to the lookup entry.
					if (s.DataField == null || s.DataField.Trim() == "")
					{
						Field = _SelectField;
					}
					else if (Fields.Count(k => k.FieldName == s.DataField) > 0)
					{
						Field = Fields.FirstOrDefault(k => k.FieldName == s.DataField);
					}
					else if (s.DataField.Length > 4)
					{ //we assume it is a fieldname to create from the data export dependent cols, this allows us to add ones when not defined in the db description file
						// For example, "CUST_NAME" gives the description "CUST NAME". The field is
						// added to Fields only, so a later QuickSearch rebuild from _AllFields
						// leaves it out.
						Field fld = new Field { Description = s.DataField.Replace("_", " "), FieldDataType = "string", FieldName = s.DataField, FieldType = "textbox" };
						Fields.Add(fld);
						Field = fld;
					}
					else
					{
						Field = _SelectField;
					}
					if (!string.IsNullOrEmpty(s.UniqueMappingID))
					{
						idsToSet.Add(s.UniqueMappingID);
					}
					if (s.AdditionalMappings != null)
					{
						foreach (string id in s.AdditionalMappings)
						{
							// Duplicate IDs are dropped, so UniqueMappingID and AdditionalMappings
							// repeating an ID selects it once.
							if (!idsToSet.Contains(id))
							{
								idsToSet.Add(id);
							}
						}
					}
					// When the stored GUID matches no offered integration, the current option
					// stays selected and SetMappings is not run here.
					if (s.ImportGUID != null && s.ImportGUID.Trim() != "" && MappingOptions != null && MappingOptions.Count(k => k.IntegrationGUID == s.ImportGUID) > 0)
					{
						SelectedMappingOption = MappingOptions.FirstOrDefault(k => k.IntegrationGUID == s.ImportGUID);
					}
					NotFound = s.DisplayNotFoundError;
				}
			}
		}

		public Type ItemType
		{
			get { return typeof(CallIntegrationSettings); }
		}

		public string Name
		{
			get
			{
				// Reads SelectedMappingOption.Description, so a selected integration is needed
				// whenever the name or DatabaseItem is read.
				return "Run Integration: " + SelectedMappingOption.Description;
			}
			set
			{ }
		}

		public void Show()
		{
			if (this != null)
			{
				_EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
			}
		}

		public SubItemType SubItemType
		{
			get { return SubItemType.LogicItem; }
		}
		#endregion

		#region Validation for Tree
		public string ValidationErrors
		{
			get {
				string err = "";

				// An empty result means the step is valid; only the integration choice is checked.
				if (SelectedMappingOption == null || SelectedMappingOption.IntegrationGUID == null || SelectedMappingOption.IntegrationGUID.Trim() == "")
				{
					err += "An integration to run must be selected.\n";
				}
				return err;
			}
		}
		#endregion


	}
}
