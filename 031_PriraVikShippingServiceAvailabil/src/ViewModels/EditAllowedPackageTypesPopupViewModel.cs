/*
 * Edits the ordered list of package-type options allowed for one shipping service and keeps it in
 * an XML file named after that service. Setting Service builds the file paths and calls Load,
 * which replaces Options with what the file holds. The Add, Delete, Move and Edit commands change
 * Options in memory; Edit hands an item to a separate popup, which gets the same object, so its
 * changes land in this list. SaveCommand writes Options to both File and WorkingFile and closes
 * the popup, while CancelCommand only closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using PriraVik.Client.Infrastructure;
using Message = PriraVik.Client.Infrastructure.Message;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Security.Principal;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
	public class EditAllowedPackageTypesPopupViewModel : PopupViewModelBase, IEditAllowedPackageTypesPopupViewModel
	{
		#region Properties
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		private ServiceType _Service;
		/// <summary>
		/// Setting this reloads Options from the new service's file, so any unsaved edits for the
		/// previous service are dropped.
		/// </summary>
		public ServiceType Service
		{
			get { return _Service; }
			set
			{
				_Service = value;
				// Substring(4) removes the "set_" prefix from the accessor name, so "set_Service"
				// becomes "Service" as the property-changed name.
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				this.UpdateCaption();
				if (_WorkingFolder != null)
				{
					this.SetWorkingFile();
				}
				// SetFile runs after the caption and working path are updated and always ends in
				// Load.
				this.SetFile();
			}
		}
		private string _File;
		private string _Folder;
		private string _WorkingFile;
		private string _WorkingFolder;

		private RelayCommand _DeleteCommand;
		private RelayCommand _EditCommand;


		private ObservableCollection<OptionType<PackageTypes>> _Options;
		private PackageTypes _Package;
		private RelayCommand _AddCommand;
		private OptionType<PackageTypes> _Selected;
		private RelayCommand _MoveCommand;

		#endregion

		#region EditAllowedPackageTypesPopupViewModel Members
		/// <summary>
		/// 			/// Contructor for EditAllowedPackageTypesPopupViewModel
		/// </summary>
		public EditAllowedPackageTypesPopupViewModel(
			IEditAllowedPackageTypesPopupView view,
			IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry
			)
			: base((IView)view, container, "Allowed Package Types", "Service Availability Configuration", "EditAllowedPackageTypes", PopupWindowState.Closed)
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			this.Options = new ObservableCollection<OptionType<PackageTypes>>();

			// The field is set directly rather than through Folder, so SetFile and Load do not run
			// before a Service has been chosen.
			_Folder = Paths.SettingsPath;

		}

		private void UpdateCaption()

		{
			base.Caption = "Allowed Package Types for " + EnumGetDescription.GetDescription(Service);
		}
		public string File
		{
			get { return _File; }
			set
			{
				_File = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		public string Folder
		{
			get { return _Folder; }
			set
			{
				_Folder = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				// A new folder means a new file path, so the list is reloaded from that folder.
				this.SetFile();
			}
		}
		private void SetFile()
		{
			// No separator is added, so Folder must already end with one: folder F and member name
			// N give F + "PkgRule_N.XML".
			this.File = this._Folder + "PkgRule_" + PriraVik.BusinessObjects.EnumNames.MemberName(this.Service) + ".XML";
			this.Load();
		}

		public string WorkingFile
		{
			get { return _WorkingFile; }
			set
			{
				_WorkingFile = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		public string WorkingFolder
		{
			get { return _WorkingFolder; }
			set
			{
				_WorkingFolder = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				this.SetWorkingFile();
			}
		}
		private void SetWorkingFile()
		{
			// It runs again when Service changes after WorkingFolder is set.
			this.WorkingFile = this._WorkingFolder + "PkgRule_" + PriraVik.BusinessObjects.EnumNames.MemberName(this.Service) + ".XML";
		}
		public ICommand DeleteCommand
		{
			get
			{
				if (_DeleteCommand == null)
				{
					_DeleteCommand = new RelayCommand((param =>
					{
						// Any parameter that is not an option item is ignored, and removing an
						// item that is not in the list does nothing.
						if (param != null && param is OptionType<PackageTypes>)
						{
							OptionType<PackageTypes> item = (OptionType<PackageTypes>)param;
							this.Options.Remove(item);
						}
					}),
						(param => true)
						);
				}
				return _DeleteCommand;
			}
		}
		public ICommand EditCommand
		{
			get
			{
				if (_EditCommand == null)
				{
					_EditCommand = new RelayCommand((param =>
					{
						if (param != null && param is OptionType<PackageTypes>)
						{
							OptionType<PackageTypes> item = (OptionType<PackageTypes>)param;
							// A new edit popup is resolved on each call and given the item itself,
							// not a copy, so its changes apply directly to the entry in Options.
							var popup = _Container.Resolve<EditPackageOptionsPopupViewModel>();
							popup.PackageType = item;
							_EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
						}
					}),
						(param => true)
						);
				}
				return _EditCommand;
			}
		}
		public ObservableCollection<OptionType<PackageTypes>> Options
		{
			get { return _Options; }
			set
			{
				_Options = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		public PackageTypes Package
		{
			get { return _Package; }
			set
			{
				_Package = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		public List<PackageTypes> PackageTypes
		{
			get
			{
				List<PackageTypes> items = new List<PackageTypes>();
				// Enum.GetValues returns one entry per name, so aliased names sharing a value
				// would repeat; the Contains check keeps each value once, in declaration order.
				foreach (Object o in Enum.GetValues(typeof(PackageTypes)))
				{
					if (!items.Contains((PackageTypes)o)) items.Add((PackageTypes)o);
				}
				return items;
			}
		}
		public ICommand AddCommand
		{
			get
			{
				if (_AddCommand == null)
				{
					_AddCommand = new RelayCommand((param =>
					{
						// Only one entry per package type is allowed; a duplicate shows an error
						// message and leaves the list unchanged.
						if (Options.Count(k => k.Type == Package) > 0)
						{
							Message message = new Message
							{
								Title = "Error",
								MessageContents = "A mapping for " + Package.ToString() + " already exists."
							};
							_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
							return;
						}
						OptionType<PackageTypes> type = new OptionType<PackageTypes> { Type = Package };
						Options.Add(type);
					}),
						(param => true)
						);
				}
				return _AddCommand;
			}
		}
		private void Load()
		{
			GenericServiceOptionTypes<PackageTypes> item = new GenericServiceOptionTypes<PackageTypes>();
			XmlSerializer ser = new XmlSerializer(item.GetType());
			try
			{
				// A missing file is not an error: item stays the new empty instance and the list
				// is emptied.
				if (System.IO.File.Exists(this.File))
				{
					using (StreamReader sr = new System.IO.StreamReader(this.File))
					{
						item = (GenericServiceOptionTypes<PackageTypes>)ser.Deserialize(sr);
					}
				}
			}
			catch (Exception ex)
			{
				Message message = new Message
				{
					Title = "Error",
					MessageContents = "Unable to read " + this.File + ": " + ex.Message
				};
				// If reading or deserializing fails, the message is shown and loading goes on with
				// the empty instance, so the list is cleared rather than left as it was.
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
			}

			if (this.Options == null) this.Options = new ObservableCollection<OptionType<PackageTypes>>();

			if (this.Options != null)
				this.Options.Clear();

			foreach (OptionType<PackageTypes> option in item.Options)
			{
				this.Options.Add(option);
			}
		}


		public OptionType<PackageTypes> Selected
		{
			get { return _Selected; }
			set
			{
				_Selected = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		public ICommand MoveCommand
		{
			get
			{
				if (_MoveCommand == null)
				{
					_MoveCommand = new RelayCommand((param =>
					{
						// Nothing moves unless there is a direction parameter and a selected item
						// that is still in the list.
						if (param == null || this.Selected == null || this.Options == null || !this.Options.Contains(this.Selected)) return;
						String message = param.ToString().ToUpper().Trim();
						Int32 ix = this.Options.IndexOf(this.Selected);
						// For [A, B, C] with B selected, "up" gives ix 0, and removing then
						// inserting B at 0 gives [B, A, C]; "down" gives ix 2 and [A, C, B]. At
						// either end, or for any other word, ix stays the same and B is put back
						// where it was.
						if (message == "UP" && ix > 0)
						{
							ix--;
						}
						else if (message == "DOWN" && ix < (this.Options.Count - 1))
						{
							ix++;
						}
						var type = this.Selected;
						this.Options.Remove(this.Selected);
						this.Options.Insert(ix, type);
						// Assigning Selected again raises a change notification for the item that
						// was just moved.
						this.Selected = type;
					}),
						(param => true)
						);
				}
				return _MoveCommand;
			}
		}
		private void Save()
		{
			GenericServiceOptionTypes<PackageTypes> item = new GenericServiceOptionTypes<PackageTypes>();
			XmlSerializer ser = new XmlSerializer(item.GetType());
			item.ServiceType = this.Service;
			if (this.Options == null) this.Options = new ObservableCollection<OptionType<PackageTypes>>();
			foreach (OptionType<PackageTypes> option in this.Options)
			{
				// Empty DestinationConstraints codes and empty OptionConstraints lists are set to
				// null, which changes the items in Options themselves, so the serializer leaves
				// those elements out.
				if (option.DestinationConstraints != null && option.DestinationConstraints.Code != null)
				{
					if (option.DestinationConstraints.Code.Count < 1) option.DestinationConstraints = null;
				}
				if (option.OptionConstraints != null && option.OptionConstraints.Count < 1) option.OptionConstraints = null;
			}
			item.Options = new List<OptionType<PackageTypes>>(this.Options);

			// Both files are deleted first, so an empty list leaves no file at all, and a later
			// Load then finds nothing and shows an empty list.
			if (System.IO.File.Exists(File))
			{
				System.IO.File.Delete(File);
			}

			if (System.IO.File.Exists(WorkingFile))
			{
				System.IO.File.Delete(WorkingFile);
			}

			if (item.Options != null)
				if (item.Options.Count > 0)
				{
					// The XML is serialized once into a string and the same text is written to the
					// settings file and to the working copy.
					StringBuilder sb = new StringBuilder();
					using (StringWriter sw = new StringWriter(sb))
					{
						ser.Serialize(sw, item);
					}
					System.IO.File.WriteAllText(this.File, sb.ToString());
					System.IO.File.WriteAllText(this.WorkingFile, sb.ToString());
				}
		}

		private RelayCommand _CancelCommand;
		private RelayCommand _SaveCommand;
		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand((param =>
					{
						// Closing does not undo edits already made to Options or to items changed
						// through the edit popup; they stay in memory until the next Load.
						this.WindowState = PopupWindowState.Closed;
					}),
						(param => true)
						);
				}
				return _CancelCommand;
			}
		}

		public ICommand SaveCommand
		{
			get
			{
				if (_SaveCommand == null)
				{
					_SaveCommand = new RelayCommand((param =>
					{
						// Save runs before the popup closes, so an exception thrown while deleting
						// or writing a file leaves the popup open.
						this.Save();
						this.WindowState = PopupWindowState.Closed;
					}),
						(param => true)
						);
				}
				return _SaveCommand;
			}
		}
		#endregion
	}
}
