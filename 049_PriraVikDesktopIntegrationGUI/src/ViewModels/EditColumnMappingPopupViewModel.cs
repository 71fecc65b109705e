using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.DataHelper.ImportTemplate;
using System.Collections.Specialized;
using PriraVik.Desktop.Integration.GUI.Events;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
	/// <summary>
	/// View model for Column Mapping Editor which is shown in scenario when mapped column is clicked - in Map column left pane
	/// </summary>
	public class EditColumnMappingPopupViewModel : PopupViewModelBase, IEditColumnMappingPopupViewModel, IDisposable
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
		/// Holds whether mapping direction is import or export.
		/// </summary>
		private EditMappingType _MappingType;

		/// <summary>
		/// Holds input source field. It can be from xml or excel source
		/// </summary>
		private string _InputSourceField;

		/// <summary>
		/// Holds quick search string - this can be used to search for the letters from allowed options available for import to Priravik
		/// </summary>
		private string _QuickSearch;

		/// <summary>
		/// Holds PriraVik stored list of allowed fields for import.
		/// </summary>
		private List<Field> _ImportFields;

		/// <summary>
		/// Holds list of all sourcce fields from input file.
		/// </summary>
		private List<string> _ImportSourceFields;

		/// <summary>
		/// Holds list of all translation mappings
		/// </summary>
		private List<ImportMapping> _TranslationMappings;

		/// <summary>
		/// Holds the field from PriraVik imports list which will be selected as output
		/// </summary>
		private Field _OutputField;

		/// <summary>
		/// Holds import mapping instance
		/// </summary>
		private ImportMapping _ImportMapping;

		/// <summary>
		/// Holds list of allowed import fields for the selected filter criteria
		/// </summary>
		private ObservableCollection<Field> _AllowedImportFields;

		/// <summary>
		/// Backing store for save command
		/// </summary>
		private RelayCommand _SaveCommand;

		/// <summary>
		/// Backing store for cancel command
		/// </summary>
		private RelayCommand _CancelCommand;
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
		public EditColumnMappingPopupViewModel(IEditColumnMappingPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
			: base(view, container, "Link - Edit Field Mapping", "Link User Interface", "EditFieldMapping", PopupWindowState.Closed)
		{
			// AllowedImportFields is assigned first so the ImportFields setter below has a
			// collection to refill and its CollectionChanged handler is attached before anything
			// else runs.
			AllowedImportFields = new ObservableCollection<Field>();
			ImportSourceFields = new List<string>();
			// Assigning QuickSearch runs UpdateImportFields at once. At this point ImportFields
			// and TranslationMappings are still null, so that first pass adds nothing.
			QuickSearch = "";
			// The ImportFields setter copies the list into a new AllowedImportFields. An empty
			// list leaves the filtered view empty until QuickSearch changes again.
			ImportFields = new List<Field>();
			TranslationMappings = new List<ImportMapping>();
			// Import is the default direction. The Mapping getter and setter branch on this, so
			// callers set MappingType before assigning Mapping.
			MappingType = EditMappingType.Import;
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Dispose method 
		/// </summary>
		public void Dispose()
		{
			try
			{
				// The handler was attached in the AllowedImportFields setter and only the current
				// collection still holds it. Collections that were replaced earlier were detached
				// when they were swapped out.
				if (this._AllowedImportFields != null)
				{
					this._AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged;
				}
			}
			catch (Exception)
			{ }
		}
		#endregion

		#region Public member variables
		/// <summary>
		/// Gets or sets direction of mapping. Import or Export
		/// </summary>
		public EditMappingType MappingType
		{
			get
			{
				return _MappingType;
			}
			set
			{
				this._MappingType = value;
				this.OnPropertyChanged("MappingType");
			}
		}

		/// <summary>
		/// Gets or sets input source field.
		/// </summary>
		public string InputSourceField
		{
			get
			{
				return _InputSourceField;
			}
			set
			{
				this._InputSourceField = value;
				this.OnPropertyChanged("InputSourceField");
			}
		}

		/// <summary>
		/// Gets or sets quick search string
		/// </summary>
		public string QuickSearch
		{
			get
			{
				return _QuickSearch;
			}
			set
			{
				this._QuickSearch = value;
				this.OnPropertyChanged("QuickSearch");
				// Every change to the search text rebuilds AllowedImportFields and moves
				// OutputField to the first match. Typing therefore replaces whatever field the
				// user had selected.
				this.UpdateImportFields();
			}
		}

		/// <summary>
		/// Gets or sets list of all allowed import fields.
		/// </summary>
		public List<Field> ImportFields
		{
			get
			{
				return _ImportFields;
			}
			set
			{
				this._ImportFields = value;
				this.OnPropertyChanged("ImportFields");
				// A null list is stored but leaves AllowedImportFields untouched, so the previous
				// entries stay visible.
				if (value != null)
				{
					// NOTE: We are doing like this to solve performance issues.
					AllowedImportFields = new ObservableCollection<Field>();
					foreach (var fld in value)
					{
						AllowedImportFields.Add(fld);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets list of all source fields.
		/// </summary>
		public List<string> ImportSourceFields
		{
			get
			{
				return this._ImportSourceFields;
			}
			set
			{
				this._ImportSourceFields = value;
				if (value != null)
				{
					// The list passed in is changed in place, so the caller's list also loses
					// every name that starts with "~" or "**" once leading spaces are trimmed. For
					// example, " ~tmp" and "**Total" are removed and "Total" is kept.
					this._ImportSourceFields.RemoveAll(k => k.Trim().StartsWith("~"));
					this._ImportSourceFields.RemoveAll(k => k.Trim().StartsWith("**"));
				}
				this.OnPropertyChanged("ImportSourceFields");
			}
		}

		/// <summary>
		/// Gets or sets list of all translation mappings
		/// </summary>
		public List<ImportMapping> TranslationMappings
		{
			get
			{
				return _TranslationMappings;
			}
			set
			{
				this._TranslationMappings = value;
				this.OnPropertyChanged("TranslationMappings");
			}
		}

		/// <summary>
		/// Gets or sets output field. A field which is selected.
		/// </summary>
		public Field OutputField
		{
			get
			{
				return this._OutputField;
			}
			set
			{
				this._OutputField = value;
				this.OnPropertyChanged("OutputField");
			}
		}

		/// <summary>
		/// Gets updated import mapping.
		/// </summary>
		public ImportMapping Mapping
		{
			get
			{
				// NOTE: IF we didnot have a import mapping instance then we would have created here.
				var map = _ImportMapping;
				// Import maps a source column to a system field. Export swaps the roles: the
				// system field's FieldPath goes into SourceColumnName and the outside column name
				// becomes both the destination description and the destination path.
				if (MappingType == EditMappingType.Import)
				{
					// This needs a mapping to have been assigned and OutputField to be non-null.
					// Otherwise the property read throws a NullReferenceException.
					map.DestinationDescription = OutputField.Description;
					map.DestinationPath = OutputField.FieldPath;
					// The destination type is kept as the assembly-qualified name of the field's
					// runtime type, which is only filled in for Import.
					map.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
					map.Source.MappedColumn.SourceColumnName = this.InputSourceField;
				}
				else
				{
					map.DestinationDescription = InputSourceField;
					map.DestinationPath = InputSourceField;
					map.Source.MappedColumn.SourceColumnName = this.OutputField.FieldPath;
				}

				return map;
			}
			set
			{
				if (value != null)
				{
					// A null value is ignored, so the previous mapping and the previous selection
					// stay in place.
					this._ImportMapping = value;

					// NOTE: Set output field and input field
					if (MappingType == EditMappingType.Export)
					{
						if (value.Source.MappedColumn != null && value.Source.MappedColumn.SourceColumnName != null)
						{
							// If no field matches, OutputField keeps its previous value and is not
							// cleared.
							if (_ImportFields.Count(k => k.FieldPath == value.Source.MappedColumn.SourceColumnName) > 0)
							{
								OutputField = _ImportFields.FirstOrDefault(k => k.FieldPath == value.Source.MappedColumn.SourceColumnName);
							}
						}

						if (value.Source.MappedColumn != null)
						{
							this.InputSourceField = value.DestinationPath;
						}
					}
					else
					{
						if (value.DestinationPath != null)
						{
							if (_ImportFields.Count(k => k.FieldPath == value.DestinationPath) > 0)
							{
								OutputField = _ImportFields.FirstOrDefault(k => k.FieldPath == value.DestinationPath);
							}
						}
						// input column
						if (value.Source.MappedColumn != null)
						{
							this.InputSourceField = value.Source.MappedColumn.SourceColumnName;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets allowed import fields.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<Field> AllowedImportFields
		{
			get
			{
				return _AllowedImportFields;
			}
			set
			{
				if (_AllowedImportFields != null)
				{
					_AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged;
				}

				this._AllowedImportFields = value;
				_AllowedImportFields.CollectionChanged += _AllowedImportFields_CollectionChanged;
				this.OnPropertyChanged("AllowedImportFields");
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Responsible for collection changes at run time.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _AllowedImportFields_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Raised on every add or clear, so a rebuild of N fields sends N+1 notifications.
			this.OnPropertyChanged("AllowedImportFields"); // NOTE: Not really required, but doing to handle future cases.
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Get list of allowed fields which can be mapped, filtered by the quick search string
		/// </summary>
		private void UpdateImportFields()
		{
			// The Import and Export branches below apply the same rule: an empty or blank search
			// lists every unused field. The word-by-word match below is only reached when there is
			// search text.
			if (this.AllowedImportFields == null)
			{
				AllowedImportFields = new ObservableCollection<Field>();
			}

			this.AllowedImportFields.Clear();

			if (QuickSearch == null)
			{
				QuickSearch = "";
			}

			// The search is split on spaces into lower-case words. For example, "  Ship  Date "
			// becomes ["ship","date"], and a field matches only if its lower-cased Description
			// contains every word.
			var searchcolumns = QuickSearch.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

			if (this._ImportFields != null)
			{
				List<Field> flds = this._ImportFields.OrderBy(k => k.Description).ToList<Field>();
				// NOTE: We are doing like this to solve performance issues.
				this.AllowedImportFields.Clear();
				foreach (var fld in flds)
				{
					// A field is hidden once some translation mapping already targets its
					// FieldPath, so each destination can be chosen only once. This reads
					// TranslationMappings, so that list must not be null while ImportFields is
					// set.
					if (this.TranslationMappings.Count(k => k.DestinationPath == fld.FieldPath) < 1) // NOTE: Should not contain this field for selection if this is already used.
					{
						if (MappingType == EditMappingType.Import)
						{
							// NOTE: Show all fields
							if ((QuickSearch == null) || (QuickSearch.Trim() == ""))
							{
								this.AllowedImportFields.Add(fld);
								continue;
							}
						}

						if (MappingType == EditMappingType.Export)
						{
							// NOTE: Show all fields
							if ((QuickSearch == null) || (QuickSearch.Trim() == ""))
							{
								this.AllowedImportFields.Add(fld);
								continue;
							}
						}



						if (searchcolumns.Length == 0)
						{
							this.AllowedImportFields.Add(fld);
						}
						else
						{
							if (searchcolumns.All(s => fld.Description.ToLower().Contains(s)))
							{
								this.AllowedImportFields.Add(fld);
							}
						}


					}
				}
			}

			if (this.AllowedImportFields.Count > 0)
			{
				// The first match by Description order becomes the selection. When nothing
				// matches, OutputField keeps its old value.
				this.OutputField = this.AllowedImportFields[0];
			}
		}
		#endregion

		#region SaveCommand

		/// <summary>
		/// Gets or sets save command
		/// </summary>
		public System.Windows.Input.ICommand SaveCommand
		{
			get
			{
				if (_SaveCommand == null)
				{
					_SaveCommand = new RelayCommand(
						o => // Execute
						{
							// Mapping is built when the command runs. A missing mapping or
							// selected field throws here, before the popup closes.
							_EventAggregator.GetEvent<RemappingCompleteEvent>().Publish(new RemappingCompletePayload { Mapping = this.Mapping });
							this.WindowState = PopupWindowState.Closed;
						},
						o => // CanExecute
						{
							return true;
						});
				}
				return _SaveCommand;
			}
		}
		#endregion

		#region CancelCommand

		/// <summary>
		/// Gets or sets cancel command
		/// </summary>
		public System.Windows.Input.ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(
						o => // Execute
						{
							this.WindowState = PopupWindowState.Closed;
						},
						o => // CanExecute
						{
							return true;
						});
				}
				return _CancelCommand;
			}
		}
		#endregion

		#region Nested Types
		/// <summary>
		/// Direction of the mapping being edited
		/// </summary>
		public enum EditMappingType : int
		{
			Import = 0,
			Export = 1,
			None = 2,
		}
		#endregion
	}
}
