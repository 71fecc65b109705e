/*
 * Keeps the ordered list of payment-type options allowed for one shipping service, loading it from
 * and saving it to an XML file named after that service. When Service changes, the caption,
 * working path and settings path are rebuilt, and Load fills Options from the settings file. The
 * commands add, remove, reorder or open an editor for entries in memory. Saving writes the same
 * XML to both the settings file and the working-folder file before the popup closes; cancelling
 * just closes it.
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
	public class EditAllowedPaymentTypesPopupViewModel : PopupViewModelBase, IEditAllowedPaymentTypesPopupViewModel
	{
		#region Properties
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		private ServiceType _Service;
		/// <summary>
		/// A new service triggers a reload, which replaces the current contents of Options.
		/// </summary>
		public ServiceType Service
		{
			get { return _Service; }
			set
			{
				_Service = value;
				// The accessor name "set_Service" minus its four-character "set_" prefix gives
				// "Service", the name reported in the change notification.
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				this.UpdateCaption();
				if (_WorkingFolder != null)
				{
					this.SetWorkingFile();
				}
				// The settings path is rebuilt last, and SetFile always loads the file, so Options
				// reflects the newly chosen service.
				this.SetFile();
			}
		}
		private string _File;
		private string _Folder;
		private string _WorkingFile;
		private string _WorkingFolder;

		private RelayCommand _DeleteCommand;
		private RelayCommand _EditCommand;


		private ObservableCollection<OptionType<PaymentTypes>> _Options;
		private PaymentTypes _Payment;
		private RelayCommand _AddCommand;
		private OptionType<PaymentTypes> _Selected;
		private RelayCommand _MoveCommand;

		#endregion

		#region EditAllowedPaymentTypesPopupViewModel Members
		/// <summary>
		/// 			/// Contructor for EditAllowedPaymentTypesPopupViewModel
		/// </summary>
		public EditAllowedPaymentTypesPopupViewModel(
			IEditAllowedPaymentTypesPopupView view,
			IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry
			)
			: base((IView)view, container, "UpdatePaymentTypes", "Service Availability Configuration", "Update Payment Types", PopupWindowState.Closed)
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			this.Options = new ObservableCollection<OptionType<PaymentTypes>>();

			// Assigning the field instead of the Folder property avoids loading a file before
			// Service has been set.
			_Folder = Paths.SettingsPath;

		}

		private void UpdateCaption()

		{
			base.Caption = "Allowed Payment Types for " + EnumGetDescription.GetDescription(Service);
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
				// Changing the folder rebuilds the file path and loads from the new location.
				this.SetFile();
			}
		}
		private void SetFile()
		{
			// The folder is joined without a separator, so folder F and member name N give F +
			// "SrvPaymentTypes_N.XML".
			this.File = this._Folder + "SrvPaymentTypes_" + PriraVik.BusinessObjects.EnumNames.MemberName(this.Service) + ".XML";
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
			this.WorkingFile = this._WorkingFolder + "SrvPaymentTypes_" + PriraVik.BusinessObjects.EnumNames.MemberName(this.Service) + ".XML";
		}
		public ICommand DeleteCommand
		{
			get
			{
				// The command is created once, on first read, and the same instance is returned
				// from then on.
				if (_DeleteCommand == null)
				{
					_DeleteCommand = new RelayCommand((param =>
					{
						// Parameters of any other type are ignored.
						if (param != null && param is OptionType<PaymentTypes>)
						{
							OptionType<PaymentTypes> item = (OptionType<PaymentTypes>)param;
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
						if (param != null && param is OptionType<PaymentTypes>)
						{
							OptionType<PaymentTypes> item = (OptionType<PaymentTypes>)param;
							// The item itself is handed to the edit popup through its PaymentType
							// property, so edits made there change the entry held in Options.
							var popup = _Container.Resolve<EditPackageOptionsPopupViewModel>();
							popup.PaymentType = item;
							_EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
						}
					}),
						(param => true)
						);
				}
				return _EditCommand;
			}
		}
		public ObservableCollection<OptionType<PaymentTypes>> Options
		{
			get { return _Options; }
			set
			{
				_Options = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		public PaymentTypes Payment
		{
			get { return _Payment; }
			set
			{
				_Payment = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		public List<PaymentTypes> PaymentTypes
		{
			get
			{
				List<PaymentTypes> items = new List<PaymentTypes>();
				// Enum.GetValues returns a value for every name, so two names with the same value
				// would appear twice; the Contains check keeps the first one only.
				foreach (Object o in Enum.GetValues(typeof(PaymentTypes)))
				{
					if (!items.Contains((PaymentTypes)o)) items.Add((PaymentTypes)o);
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
						// Entries are matched by their Type value; if the selected payment type is
						// already listed, an error message is shown and nothing is added.
						if (Options.Count(k => k.Type == Payment) > 0)
						{
							Message message = new Message
							{
								Title = "Error",
								MessageContents = "A mapping for " + Payment.ToString() + " already exists."
							};
							_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
							return;
						}
						OptionType<PaymentTypes> type = new OptionType<PaymentTypes> { Type = Payment };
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
			GenericServiceOptionTypes<PaymentTypes> item = new GenericServiceOptionTypes<PaymentTypes>();
			XmlSerializer ser = new XmlSerializer(item.GetType());
			try
			{
				// When the file does not exist, item stays empty and the list ends up cleared.
				if (System.IO.File.Exists(this.File))
				{
					using (StreamReader sr = new System.IO.StreamReader(this.File))
					{
						item = (GenericServiceOptionTypes<PaymentTypes>)ser.Deserialize(sr);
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
				// A failed read is reported, and the code then goes on with the empty instance,
				// which empties the list.
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
			}

			if (this.Options == null) this.Options = new ObservableCollection<OptionType<PaymentTypes>>();

			// The existing collection is cleared and refilled instead of being replaced, so
			// bindings to it keep working.
			if (this.Options != null)
				this.Options.Clear();

			foreach (OptionType<PaymentTypes> option in item.Options)
			{
				this.Options.Add(option);
			}
		}


		public OptionType<PaymentTypes> Selected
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
						// The move needs a direction and a selected item that is still in Options.
						if (param == null || this.Selected == null || this.Options == null || !this.Options.Contains(this.Selected)) return;
						String message = param.ToString().ToUpper().Trim();
						Int32 ix = this.Options.IndexOf(this.Selected);
						// With [A, B, C] and B selected, "UP" moves it to index 0, giving [B, A,
						// C], and "DOWN" moves it to index 2, giving [A, C, B]. The check is
						// case-insensitive; moves past either end, or other words, put B back in
						// place.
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
						// Re-assigning Selected raises the notification for the moved entry.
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
			GenericServiceOptionTypes<PaymentTypes> item = new GenericServiceOptionTypes<PaymentTypes>();
			XmlSerializer ser = new XmlSerializer(item.GetType());
			item.ServiceType = this.Service;
			if(this.Options == null) this.Options = new ObservableCollection<OptionType<PaymentTypes>>();
			foreach (OptionType<PaymentTypes> option in this.Options)
			{
				// Empty destination-code and option-constraint lists become null on the listed
				// items, so those elements are not written to the XML.
				if (option.DestinationConstraints != null && option.DestinationConstraints.Code != null)
				{
					if (option.DestinationConstraints.Code.Count < 1) option.DestinationConstraints = null;
				}
				if (option.OptionConstraints != null && option.OptionConstraints.Count < 1) option.OptionConstraints = null;
			}
			item.Options = new List<OptionType<PaymentTypes>>(this.Options);

			// Existing files are removed first, so saving an empty list deletes both files rather
			// than writing an empty one.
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
					// The serialized text is built once in memory and then written to both paths.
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
						// Only the window state changes; in-memory edits stay until the next Load.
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
						// The popup closes only after Save returns; if Save throws, the popup
						// stays open.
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
