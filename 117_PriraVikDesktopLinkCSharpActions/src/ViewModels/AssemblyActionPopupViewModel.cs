/*
 * Backs a popup for setting up an action that runs a class from a .NET DLL. Choosing a file sets
 * FileName, which loads the assembly and lists its types that implement ICSharpCustomAction.
 * Setting ClassName then creates the matching type to show its author, name and description. Item
 * converts the form to and from DLLActionSettings. SaveCommand wraps that in a WizardEventSubItem,
 * inserts or updates it through the sub-item provider, announces the saved ID, asks the scripts
 * service to recompile everything, and hides the popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Desktop.Link.CSharpActions.Actions;
using PriraVik.Desktop.Link.CSharpActions.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Link.CSharpActions.ViewModels
{
	public class AssemblyActionPopupViewModel : PopupViewModelBase, IAssemblyActionPopupViewModel, ISubItemControl
	{
		#region Private Variables

		IEventAggregator _EventAggregator;
		IUnityContainer _Container;
		ILogger _Logger;
		IUserSecurityPermissions _SecurityRegistry;

		string _SelectedClass;
		bool _Understand;
		List<string> _ClassNames;
		RelayCommand _FindFileCommand;
		string _Author;
		string _VerboseName;
		string _Description;
		string _FileName;
		string _UniqueID;
		RelayCommand _ClearCommand;
		string _ClassName;
		int? _DatabaseID;
		int? _EventParentID;
		RelayCommand _CancelCommand;
		RelayCommand _CreateLinkScriptCommand;
		RelayCommand _SaveCommand;



		#endregion

		/// <summary>
		/// The popup starts hidden. The handler is attached before Clear so every later property
		/// change is seen, and Clear gives the form a fresh UniqueID and empty fields.
		/// </summary>
		public AssemblyActionPopupViewModel(IAssemblyActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
			: base(view, container, ".NET Assembly Action", "Link Script Actions", "DotNetAssemblyAction", PopupWindowState.Hidden)
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;

			PropertyChanged += new PropertyChangedEventHandler(AssemblyActionPopupViewModel_PropertyChanged);

			Clear();
		}     

		#region ViewModel Behaviors

		void AssemblyActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Each time the popup becomes visible, FocusStart goes false, then back to true once a
			// 50 ms background wait completes, so anything bound to it sees a fresh false-to-true
			// change on every opening.
			if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Visible)
			{
				this.FocusStart = false;
				var bg = new BackgroundWorker();
				bg.WorkerReportsProgress = true;
				bg.WorkerSupportsCancellation = false;
				bg.DoWork += (s, args) =>
				{
					Thread.Sleep(50);
				};
				bg.RunWorkerCompleted += (s, args) =>
				{
					this.FocusStart = true;
				};
				bg.RunWorkerAsync();
			}
		}

		#endregion

		#region Bound Properties

		public string SelectedClass
		{
			get { return _SelectedClass; }
			set
			{
				_SelectedClass = value;
				OnPropertyChanged("SelectedClass");
			}
		}

		public bool Understand
		{
			get { return _Understand; }
			set
			{
				_Understand = value;
				OnPropertyChanged("Understand");
			}
		}

		public List<string> ClassNames
		{
			get { return _ClassNames; }
			set
			{
				_ClassNames = value;
				OnPropertyChanged("ClassNames");
			}
		}

		public ICommand FindFileCommand
		{
			get
			{
				if (_FindFileCommand == null)
				{
					_FindFileCommand = new RelayCommand(
						param =>
						{
							// The dialog opens in the current file's folder, or in the core
							// library folder when no file is set. FileName changes only when the
							// user confirms, and that change reloads the class list.
							var dlg = new OpenFileDialog();
							dlg.Title = "Select .NET Assembly";
							dlg.Multiselect = false;
							dlg.Filter = "Assembly (*.dll)|*.dll|All files (*.*)|*.*";
							if (FileName != null && FileName.Trim() != "")
							{
								dlg.InitialDirectory = Path.GetDirectoryName(FileName);
							}
							else
							{
								dlg.InitialDirectory = PriraVik.Client.Infrastructure.Paths.CoreLibraryPath;
							}
							bool? res = dlg.ShowDialog();
							if (res.HasValue && res.Value)
							{
								FileName = dlg.FileName;
							}
						},
						param => true);
				}
				return _FindFileCommand;
			}
		}

		public string Author
		{
			get { return _Author; }
			set
			{
				_Author = value;
				OnPropertyChanged("Author");
			}
		}

		public string VerboseName
		{
			get { return _VerboseName; }
			set
			{
				_VerboseName = value;
				OnPropertyChanged("VerboseName");
			}
		}

		public string Description
		{
			get { return _Description; }
			set
			{
				_Description = value;
				OnPropertyChanged("Description");
			}
		}

		void GetAssemblyInfo()
		{
			// The fields are blanked first, so a missing assembly, a class that isn't found or a
			// failure while creating it leaves them empty rather than showing the previous class's
			// values.
			Author = "";
			VerboseName = "";
			Description = "";

			try
			{
				Type namespaceType = typeof(ICSharpCustomAction);
				if (_LoadedAssembly != null)
				{
					foreach (Type t in _LoadedAssembly.GetTypes())
					{
						if (t.GetInterfaces().Contains(namespaceType))
						{
							if (t.FullName == ClassName)
							{
								// Activator.CreateInstance needs a public parameterless
								// constructor. If construction throws, the catch below leaves the
								// fields blank.
								ICSharpCustomAction a = (ICSharpCustomAction)Activator.CreateInstance(t);
								Author = a.Author;
								// Shown as the author followed by " #" and the EmployeeID.
								Author = a.Author + " #" + a.EmployeeID;
								VerboseName = a.Name;
								Description = a.Description;
							}
						}
					}
				}

			}
			catch (Exception)
			{
			}

		}

		void LoadAssemblyTypes(string file)
		{
			// Reset first so GetAssemblyInfo finds nothing when the file is missing or cannot be
			// loaded.
			_LoadedAssembly = null;
			// The current class is kept only if the new assembly also offers it. For example, with
			// "A.Foo" selected, switching to a DLL that lists only "B.Bar" sets ClassName to null.
			string curname = ClassName;
			List<string> cnames = new List<string>();
			try
			{
				if (File.Exists(file))
				{
					Type namespaceType = typeof(ICSharpCustomAction);
					_LoadedAssembly = Assembly.LoadFrom(file);
					foreach (Type type in _LoadedAssembly.GetTypes())
					{
						if (type.GetInterfaces().Contains(namespaceType))
						{
							cnames.Add(type.FullName);
						}
					}
				}
			}
			catch (Exception)
			{
			}
			// Setting ClassName below always runs GetAssemblyInfo against the assembly just
			// loaded.
			ClassNames = cnames;
			if (ClassNames.Contains(curname))
			{
				ClassName = curname;
			}
			else
			{
				ClassName = null;
			}
		}

		/// <summary>
		/// Holds the assembly from the last LoadAssemblyTypes call. GetAssemblyInfo reads it to
		/// build an instance of the chosen class.
		/// </summary>
		Assembly _LoadedAssembly = null;

		#endregion

		#region IIntegrationWizardView Isolated

		public Type ItemType
		{
			get { return typeof(DLLActionSettings); }
		}

		public string FileName
		{
			get { return _FileName; }
			set
			{
				_FileName = value;
				OnPropertyChanged("FileName");
				LoadAssemblyTypes(FileName);
			}
		}

		public string UniqueID
		{
			get { return _UniqueID; }
			private set
			{
				_UniqueID = value;
			}
		}

		/// <summary>
		/// ClassName is cleared before FileName. Clearing FileName then calls
		/// LoadAssemblyTypes(""), which finds no file, empties ClassNames and leaves ClassName
		/// null.
		/// </summary>
		void Clear()
		{
			FocusStart = false;
			ClassName = "";
			FileName = "";
			SelectedClass = "";
			UniqueID = Guid.NewGuid().ToString();
			FocusStart = true;
			Author = "";
			VerboseName = "";
			Description = "";

		}


		public object Item
		{
			get
			{
				// Each read builds new settings from the current fields. An empty UniqueID is
				// replaced by a new GUID in the result only, not in the view model.
				DLLActionSettings dll = new DLLActionSettings();
				dll.ClassName = ClassName;
				dll.AssemblyPath = FileName;
				dll.UniqueName = UniqueID;
				if (string.IsNullOrEmpty(dll.UniqueName)) dll.UniqueName = Guid.NewGuid().ToString();
				return dll;
			}

			set
			{
				if (value is DLLActionSettings)
				{
					DLLActionSettings dll = value as DLLActionSettings;
					// FileName must come before ClassName: loading the assembly resets the class
					// list, and the class set afterwards then loads its info from that assembly.
					FileName = dll.AssemblyPath;
					ClassName = dll.ClassName;
					UniqueID = dll.UniqueName;
					if (string.IsNullOrEmpty(UniqueID)) UniqueID = Guid.NewGuid().ToString();
				}
			}
		}



		public ICommand ClearCommand
		{
			get
			{
				if (_ClearCommand == null)
				{
					_ClearCommand = new RelayCommand(
						param =>
						{
							Clear();
						},
						param => true);
				}
				return _ClearCommand;
			}
		}



		public string ClassName
		{
			get { return _ClassName; }
			set
			{
				_ClassName = value;
				OnPropertyChanged("ClassName");
				GetAssemblyInfo();
			}
		}

		public string ValidationErrors
		{
			get
			{
				// Checks run in order and only the first failure is reported. An empty string
				// means the form is valid.
				if (ClassName == null || ClassName.Trim() == "") return "Class name must be populated.";
				else if (FileName == null || FileName.Trim() == "") return "File name must be populated.";
				else if (!File.Exists(FileName)) return "File could not be found.";
				else return "";
			}
		}

		/// <summary>
		/// Null until the item is first saved. SaveCommand uses it to choose between insert and
		/// update.
		/// </summary>
		public int? DatabaseID
		{
			get { return _DatabaseID; }
			set
			{
				_DatabaseID = value;
			}
		}

		public int? EventParentID
		{
			get { return _EventParentID; }
			set
			{
				_EventParentID = value;
			}
		}

		public SubItemType SubItemType
		{
			get { return SubItemType.ScriptItem; }
		}

		public string Name
		{
			get { return ".NET Assembly (DLL)  Action"; }
			// The name is fixed, so assigned values are ignored.
			set { }
		}

		#endregion

		#region Button Commands

		public void Show()
		{
			// Asks whoever handles OpenPopupWindow to show this popup.
			_EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
		}

		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(
						param =>
						{
							WindowState = PopupWindowState.Hidden;
						},
						param => true);
				}
				return _CancelCommand;
			}
		}

		public ICommand CreateLinkScriptCommand
		{
			get
			{
				if (_CreateLinkScriptCommand == null)
				{
					_CreateLinkScriptCommand = new RelayCommand(
						param =>
						{
							// Opens a separate popup, resolved from the container, and leaves this
							// one as it is.
							CreateLinkSolutionPopupViewModel vm = _Container.Resolve<CreateLinkSolutionPopupViewModel>();
							_EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
						},
						param => true);
				}
				return _CreateLinkScriptCommand;
			}
		}

		public ICommand SaveCommand
		{
			get
			{
				if (_SaveCommand == null)
				{
					_SaveCommand = new RelayCommand(
						param =>
						{
							try
							{
								IIntegrationWizardEventSubItemProvider sp = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
								WizardEventSubItem item = DatabaseItem;
								// After the first insert, DatabaseID holds the returned ID, so
								// saving again updates the same record.
								if (DatabaseID.HasValue)
								{
									sp.Update(item);
								}
								else
								{
									DatabaseID = sp.Insert(item);
								}

								// Both events carry the saved record's ID, which at this point is
								// always set.
								_EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
								_EventAggregator.GetEvent<ActionItemSavedEvent>().Publish(DatabaseID.Value);

								ICompliedScriptsService scriptsService = _Container.Resolve<ICompliedScriptsService>();
								// Runs after the save so the recompiled scripts pick up the stored
								// action.
								scriptsService.ReloadAndRecomplieAllScripts();

								WindowState = PopupWindowState.Hidden;
							}
							catch (Exception ex)
							{
								Message msg = new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + ex.Message };
								_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
							}
						},
						param => true);
				}
				return _SaveCommand;
			}
		}

		private WizardEventSubItem DatabaseItem
		{
			get
			{
				WizardEventSubItem item = new WizardEventSubItem();
				// IDs that are not set fall back to the constant shown. The payload comes from
				// Item, with the join and item types fixed.
				if (DatabaseID.HasValue) item.DatabaseID = DatabaseID.Value;
				else item.DatabaseID = -542;
				if (EventParentID.HasValue) item.EventID = EventParentID.Value;
				else item.EventID = -542;
				item.Item = Item;
				item.Name = Name;
				item.JoinType = SubItemJoinType.Any;
				item.ItemType = SubItemType.ScriptItem;
				return item;
			}
		}

		#endregion

	}
}
