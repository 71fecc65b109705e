/*
 * Backs a popup for editing named script constants that an IScriptConstantService loads and saves.
 * When WindowState changes to open, the constants are loaded on a background task and added,
 * sorted by name, to the Constants collection on the UI dispatcher. Every change to that
 * collection normalizes names to trimmed upper case and reports duplicates; Save refuses to store
 * while duplicates remain. The Save, Cancel and Clear commands drive the collection and the window
 * state, and Dispose removes the handlers attached by the constructor and the Constants setter.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Utilities.WPFValidation;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.Desktop.Link.CSharpActions.Views;
using PriraVik.Desktop.Link.CSharpActions.Services;

namespace PriraVik.Desktop.Link.CSharpActions.ViewModels
{
	public class ScriptConstantsPopupViewModel : PopupViewModelBase, IScriptConstantsPopupViewModel, IDisposable
	{
		IEventAggregator _EventAggregator;
		IUnityContainer _Container;
		ILogger _Logger;
		IUserSecurityPermissions _SecurityRegistry;
		IApplicationCommands _Commands;

		public ScriptConstantsPopupViewModel(IScriptConstantsPopupView view, IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry,
			IApplicationCommands commands
			)
			: base(view, container, "Script Constants", "Link Script Actions", "CSharpScriptContants", PopupWindowState.closed)
		{
			_Commands = commands;
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			Constants = new System.Collections.ObjectModel.ObservableCollection<ScriptConstant>();
			// This subscription is what triggers loading: each time WindowState becomes open, the
			// handler below adds the loaded constants.
			PropertyChanged += new PropertyChangedEventHandler(ScriptConstantsPopupViewModel_PropertyChanged);
		}

		void ScriptConstantsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "WindowState")
			{
				if (WindowState == PopupWindowState.open)
				{
					// These captured locals carry the loaded list and any error from the task to
					// the dispatcher callback; a null loadError means success, so a failure with
					// no message is stored as an empty string instead.
					List<ScriptConstant> constants = new List<ScriptConstant>();
					string loadError = null;
					// Loading runs off the UI thread. Any failure is reported and the window is
					// closed, so the list cannot be saved over the stored constants.
					Task.Run(() =>
					{
						try
						{
							var scriptService = _Container.Resolve<IScriptConstantService>();
							scriptService.Load();
							constants = scriptService.Get();
						}
						catch(Exception ex) { loadError = ex.Message ?? ""; }
					}).ContinueWith(antecedent =>
					{
						// The task body catches its own exceptions, so it always runs to
						// completion and this continuation always fires; the collection work is
						// then queued to the application dispatcher.
						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{
							if (loadError != null)
							{
								_Commands.NotificationAreaMessage("Error loading constants: " + loadError);
								WindowState = PopupWindowState.closed;
								return;
							}

							if (Constants == null)
								Constants = new ObservableCollection<ScriptConstant>();

							if (constants != null)
							{
								// Loaded items are added to whatever Constants already holds; each
								// Add raises CollectionChanged, which normalizes the names and
								// checks for duplicates.
								foreach (var constant in constants.OrderBy(k => k.Name))
								{
									Constants.Add(constant);
								}
							}
						}));
					}, TaskContinuationOptions.OnlyOnRanToCompletion);
				}
			}
		}

		
		/// <summary>
		/// The collection handler is removed only from the current Constants instance, because the
		/// setter attaches one to each collection it receives.
		/// </summary>
		public void Dispose()
		{
			this.PropertyChanged -= new PropertyChangedEventHandler(ScriptConstantsPopupViewModel_PropertyChanged);
			if (Constants != null)
			{
				Constants.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Constants_CollectionChanged);
			}
		}


		/// <summary>
		/// Looks up the named constant, treating a null name as empty; on failure it posts a
		/// notification and returns a bracketed error text in place of a value.
		/// </summary>
		private string GetConstant(string name){
			try
			{
				var scriptService = _Container.Resolve<IScriptConstantService>();
				return scriptService.GetConstant(name ?? "");
			}
			catch (Exception ex)
			{
				IApplicationCommands commands = _Container.Resolve<IApplicationCommands>();
				_Commands.NotificationAreaMessage("Error finding constant `" + name + "`:  " + ex.Message);
				return "[Error Finding Constant `" + name + "`]";
			}
		}

		public ObservableCollection<ScriptConstant> Constants
		{
			get
			{
				return _Constants;
			}
			set
			{
				_Constants = value;
				OnPropertyChanged("Constants");


				// Each newly assigned collection gets the normalizing and duplicate-check handler;
				// assigning null leaves no handler attached.
				if (Constants != null)
				{
					Constants.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Constants_CollectionChanged);
				}
			}

		}

		/// <summary>
		/// Reading this property rewrites every name in place to trimmed upper case before
		/// comparing, so " rate" and "RATE" both become "RATE" and count as duplicates. Null names
		/// stay null, and two null names also match each other.
		/// </summary>
		private bool duplicateNames
		{
			get
			{
				foreach (ScriptConstant c in Constants)
				{
					if (c.Name != null)
						c.Name = c.Name.ToUpper().Trim();
				}
				foreach (ScriptConstant c in Constants)
				{
					if (Constants.Count(l => l.Name == c.Name) > 1)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Runs after any add, remove or clear and only reports duplicates; it does not block the
		/// change.
		/// </summary>
		void Constants_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			foreach (ScriptConstant c in Constants)
			{
				if (c.Name != null)
					c.Name = c.Name.ToUpper().Trim();
			}
			if (duplicateNames)
			{
				_Commands.NotificationAreaMessage("Error: Duplicate Constants Names Found");
			}
		}

		/// <summary>
		/// Checks for duplicates first and returns false without saving, which keeps the popup
		/// open. Otherwise it copies only entries with a non-empty name into new objects with
		/// trimmed upper-case names and trimmed values, saves that list, and reloads the service so
		/// later reads see the saved set.
		/// </summary>
		private bool Save()
		{
			if (Constants == null)
				Constants = new ObservableCollection<ScriptConstant>();
			List<ScriptConstant> Temp = new List<ScriptConstant>();
			
			if (duplicateNames)
			{
				_Commands.NotificationAreaMessage("Can not save constants because there are duplicate constant names");
				return false;
			}
			else
			{
				foreach (var c in Constants)
				{
					if (!String.IsNullOrEmpty(c.Name))
						Temp.Add(new ScriptConstant { Name = c.Name.ToUpper().Trim(), Value = c.Value.Trim() });
				}
				var scriptConstantService = _Container.Resolve<IScriptConstantService>();
				scriptConstantService.Save(Temp);
				scriptConstantService.Load();
				return true;
			}
		}

		private void Clear()
		{
			if (Constants == null)
				Constants = new ObservableCollection<ScriptConstant>();
			Constants.Clear();
		}

		RelayCommand _DeleteCommand;
		public System.Windows.Input.ICommand DeleteCommand
		{
			get
			{
				if (_DeleteCommand == null)
				{
					// Removes the constant passed as the command parameter and ignores other
					// parameter types; the removal triggers the collection handler.
					_DeleteCommand = new RelayCommand(param =>
					{
						if (param != null)
						{
							if (param is ScriptConstant)
							{
								var constant = (ScriptConstant)param;
								Constants.Remove(constant);
							}
						}
					}
					, param => true);
				}
				return _DeleteCommand;
			}
		}

		RelayCommand _SaveCommand;
		public System.Windows.Input.ICommand SaveCommand
		{
			get
			{
				if (_SaveCommand == null)
				{
					_SaveCommand = new RelayCommand(param =>
					{
						var saved = Save();
						if (saved)
						{
							// The window closes only after a successful save.
							WindowState = PriraVik.Client.Infrastructure.PopupWindowState.closed;
						}
					}
					, param => true);
				}
				return _SaveCommand;
			}
		}

		RelayCommand _CancelCommand;
		public System.Windows.Input.ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(param =>
					{
						// Closes without calling Save, so the edits are not passed to the service.
						WindowState = PriraVik.Client.Infrastructure.PopupWindowState.closed;
					}
					, param => true);
				}
				return _CancelCommand;
			}
		}

		RelayCommand _ClearCommand;
		private ObservableCollection<ScriptConstant> _Constants;

		public System.Windows.Input.ICommand ClearCommand
		{
			get
			{
				if (_ClearCommand == null)
				{
					_ClearCommand = new RelayCommand(param =>
					{
						// Asks for confirmation. The dialog is shown from a BackgroundWorker, and
						// its result is read in RunWorkerCompleted, which clears the list only on
						// Yes.
						var db = new PriraVik.Client.Infrastructure.Services.DialogBox() { Title = "Clear?", Message = "Are you sure you want to clear the constant list?" };
						db.Buttons.Yes = true;
						db.Buttons.No = true;



						DialogBoxStatus status = DialogBoxStatus.NotSet;
						BackgroundWorker worker = new BackgroundWorker();
						worker.WorkerReportsProgress = true;
						worker.WorkerSupportsCancellation = false;
						worker.DoWork += (s, args) =>
						{

							DialogBoxService service = _Container.Resolve<DialogBoxService>();
							status = service.Show(db);

						};
						// When the worker is started from the UI thread, RunWorkerCompleted is
						// raised back on that thread, so Clear changes the collection there.
						worker.RunWorkerCompleted += (s, args) =>
						{
							if (status == DialogBoxStatus.Yes)
							{
								Clear();
							}
						};
						worker.RunWorkerAsync();
					}
					, param => true);
				}
				return _ClearCommand;
			}
		}
	}
}
