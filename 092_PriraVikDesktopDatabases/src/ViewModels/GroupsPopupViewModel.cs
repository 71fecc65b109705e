/*
 * Backs a popup that lists address groups and lets the user add, edit, duplicate, delete and test
 * them. The view model loads every group from the address group provider on a background task and
 * refills the bound Items collection through the dispatcher. It reloads whenever a
 * DatabaseUpdateEvent names the address groups database. Edit, duplicate, add and test commands
 * hand work to the address group selection service on BackgroundWorker threads. Delete calls the
 * provider and removes the matching item once the call completes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;

using PriraVik.Desktop.Databases.Views;

using PriraVik.BusinessObjects;
using PriraVik.Languages;
using Resources = PriraVik.Languages.Resources;

namespace PriraVik.Desktop.Databases.ViewModels
{
	public class GroupsPopupViewModel : ViewModelBase, IGroupsPopupViewModel
	{
		#region PRIVATE PROPERTIES
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		private IApplicationCommands _Commands;
		private IDispatcher _Dispatcher;
		private IAddressGroupProvider _Database;
		/// <summary>
		/// Set true when a load starts and set false when its continuation finishes or the load
		/// fails to start.
		/// </summary>
		private bool _LoadingDatabase;
		/// <summary>
		/// The load refills this same collection instead of replacing it, so bindings keep pointing
		/// at one instance.
		/// </summary>
		private ObservableCollection<AddressGroup> _Items;
		private ISelectAddressGroup _AddressSelectionService;

		private RelayCommand _TestCommand;
		private RelayCommand _TestAdhocCommand;
		private RelayCommand _EditGroupCommand;
		private RelayCommand _DuplicateGroupCommand;
		private RelayCommand _DeleteGroupCommand;
		private RelayCommand _AddGroupCommand;
		#endregion

		public ObservableCollection<AddressGroup> Items
		{
			get { return _Items; }
			set { _Items = value; OnPropertyChanged("Items"); }
		}

		#region DATABASE PROPERTIES
		public bool LoadingDatabase
		{
			get { return _LoadingDatabase; }
			set { _LoadingDatabase = value; OnPropertyChanged("LoadingDatabase"); }
		}
		#endregion

		/// <summary>
		/// Services are resolved from the container before subscribing and loading, because
		/// LoadGroupList and UpdateDatabase use the provider, dispatcher and commands at once.
		/// </summary>
		public GroupsPopupViewModel(IGroupsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Address Groups")
		{			
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;

			_Dispatcher = _Container.Resolve<IDispatcher>();
			_Commands = _Container.Resolve<IApplicationCommands>();			
			_Database = _Container.Resolve<IAddressGroupProvider>();
			_AddressSelectionService = _Container.Resolve<ISelectAddressGroup>();			

			Items = new ObservableCollection<AddressGroup>();			

			#region Event Subcriptions
			_EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(UpdateDatabase);
			#endregion
			LoadGroupList();
		}

		private void LoadGroupList()
		{
			LoadingDatabase = true;

			try
			{
				// Both arguments are null here, so the provider receives no values for them.
				Task<DatabaseMessages<List<AddressGroup>>> t = _Database.GetAsync(null, null);
				// The continuation also runs when the load task faults or is cancelled; reading
				// r.Result then rethrows, and the error is logged and shown below.
				t.ContinueWith((r) =>
				{
					try
					{
					if (r != null)
					{
						DatabaseMessages<List<AddressGroup>> db_result = r.Result;
						if (db_result == null)
							throw (new Exception("No records returned from the database."));

						// A false Status turns the provider's message into an exception, with
						// DetailedError as the inner exception, so it reaches the catch below.
						if (db_result.Status == false)
						{
							throw (new Exception(db_result.Message, new Exception(db_result.DetailedError)));
						}
						else
						{
							// Items is bound by the view, so it is changed only on the dispatcher
							// thread. BeginInvoke only queues the refill, so LoadingDatabase can
							// turn false before the new rows appear.
							_Dispatcher.BeginInvoke(new Action(() =>
							{
								Items.Clear();
								foreach (AddressGroup ag in db_result.Result)
								{
									Items.Add(ag);
								}
							})
							);
						}
					}

					}
					catch (Exception ex)
					{
						// Reading Result on a faulted task throws an AggregateException.
						// GetBaseException unwraps it, so if the provider threw an
						// InvalidOperationException, that exception's message is the one logged
						// and shown.
						Exception err = (ex is AggregateException) ? ex.GetBaseException() : ex;
						_Logger.Log("LoadGroupList" + Environment.NewLine + err.Message, "Databases", Priority.None, 0, TraceEventType.Error);

						_Commands.DisplayMessage(Resources.DBCore.Error, err.Message);
					}

					// Reached on both the success path and the error path.
					LoadingDatabase = false;
				}, TaskContinuationOptions.None);
			}
			catch (Exception ex)
			{
				// Catches only exceptions thrown while starting the load, such as one thrown by
				// GetAsync itself. Failures inside the task are handled in the continuation.
				string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				_Logger.Log(methodName + Environment.NewLine + ex.Message, "Databases", Priority.None, 0, TraceEventType.Error);

				_Commands.DisplayMessage(Resources.DBCore.Error, ex.Message);
				LoadingDatabase = false;
			}
		}

		#region NOTIFIED OUT
		/// <summary>
		/// Events for any other database name are ignored. Each matching event starts a new full
		/// load.
		/// </summary>
		private void UpdateDatabase(DatabaseUpdatePayload p)
		{
			if (p.DatabaseName == "ADDRESS_GROUPS")
			{
				LoadGroupList();
			}
		}
		#endregion

		#region COMMAND BINDINGS
		/// <summary>
		/// Created on first access and reused afterwards. It acts only on an AddressGroup that has
		/// a DatabaseID, and it reports the selected address count in the notification area.
		/// </summary>
		public ICommand TestCommand
		{
			get
			{
				if (_TestCommand == null)
				{
					_TestCommand = new RelayCommand(param =>
					{
						if (param != null && param is AddressGroup)
						{
							AddressGroup group = (AddressGroup)param;
							if (group.DatabaseID.HasValue)
							{
								// SelectGroup runs on a worker thread so the UI stays responsive
								// while it works.
								BackgroundWorker bw = new BackgroundWorker();
								bw.DoWork += new DoWorkEventHandler((s, args) =>
								{
									List<AddressBookItem> list = _AddressSelectionService.SelectGroup(group.DatabaseID.Value);
									_Commands.NotificationAreaMessage(list.Count.ToString() + "  Addresses found");
								});

								bw.RunWorkerAsync();
							}
						}
					}, param => true);
				}
				return (_TestCommand);
			}
		}

		public ICommand TestAdhocCommand
		{
			get
			{
				if (_TestAdhocCommand == null)
				{
					_TestAdhocCommand = new RelayCommand(param =>
					{
						BackgroundWorker bw = new BackgroundWorker();
						bw.DoWork += new DoWorkEventHandler((s, args) =>
						{
							// The parameterless overload does not depend on any listed group, so
							// this command ignores its parameter.
							List<AddressBookItem> list = _AddressSelectionService.SelectGroup();
							_Commands.NotificationAreaMessage(list.Count.ToString() + "  Addresses found");
						});

						bw.RunWorkerAsync();
					}, param => true);
				}
				return (_TestAdhocCommand);
			}
		}

		private void AddGroup()
		{
			_AddressSelectionService.EditGroup(-1);			
		}

		private void DuplicateGroup(Int32 id)
		{
			_AddressSelectionService.CloneGroup(id);
		}

		/// <summary>
		/// No BackgroundWorker is used here because DeleteAsync already returns a task.
		/// </summary>
		private void DeleteGroup(Int32 id)
		{
			try
			{
				Task<DatabaseMessages<string>> t = _Database.DeleteAsync(id);
				// OnlyOnRanToCompletion skips this continuation when the delete faults or is
				// cancelled, so nothing is removed then.
				t.ContinueWith((r) =>
				{
					if (r != null)
					{
						if (r.Result.Status == false)
						{
							// This throw happens inside the continuation, so the catch block of
							// this method does not see it.
							throw (new Exception(r.Result.Message, new Exception(r.Result.DetailedError)));
						}
						else
						{
							// The nullable DatabaseID is compared with id, so items without an ID
							// never match. If nothing matches, toRemove is null and Remove leaves
							// Items unchanged.
							var toRemove = Items.FirstOrDefault(k => k.DatabaseID == id);
							_Dispatcher.BeginInvoke(new Action(() =>
							{
								Items.Remove(toRemove);
							})
							);
						}
					}

				}, TaskContinuationOptions.OnlyOnRanToCompletion);
			}
			catch (Exception ex)
			{
				string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				_Logger.Log(methodName + Environment.NewLine + ex.Message, "Databases", Priority.None, 0, TraceEventType.Error);
				
				_Commands.DisplayMessage(Resources.DBCore.Error, ex.Message);
				LoadingDatabase = false;
			}

		}

		/// <summary>
		/// Called from EditGroupCommand on a worker thread.
		/// </summary>
		private void EditGroup(Int32 id)
		{
			_AddressSelectionService.EditGroup(id);
		}

		#region COMMANDS BINDINGS
		public ICommand EditGroupCommand
		{
			get
			{
				if (_EditGroupCommand == null)
				{
					// Ignores any parameter that is not an AddressGroup with a DatabaseID.
					// CanExecute is always true.
					_EditGroupCommand = new RelayCommand(param =>
					{
						if (param != null && param is AddressGroup)
						{
							AddressGroup group = (AddressGroup)param;
							if (group.DatabaseID.HasValue)
							{
								BackgroundWorker bw = new BackgroundWorker();
								bw.DoWork += new DoWorkEventHandler((s, args) =>
								{
									EditGroup(group.DatabaseID.Value);
								});

								bw.RunWorkerAsync();
							}
						}
					}, param => true);
				}
				return (_EditGroupCommand);
			}
		}

		public ICommand DuplicateGroupCommand
		{
			get
			{
				if (_DuplicateGroupCommand == null)
				{
					// Follows the same checks as EditGroupCommand, but clones the group through
					// CloneGroup on a worker thread.
					_DuplicateGroupCommand = new RelayCommand(param =>
					{
						if (param != null && param is AddressGroup)
						{
							AddressGroup group = (AddressGroup)param;
							if (group.DatabaseID.HasValue)
							{
								BackgroundWorker bw = new BackgroundWorker();
								bw.DoWork += new DoWorkEventHandler((s, args) =>
								{
									DuplicateGroup(group.DatabaseID.Value);
								});

								bw.RunWorkerAsync();
							}
						}
					}, param => true);
				}
				return (_DuplicateGroupCommand);
			}
		}

		public ICommand DeleteGroupCommand
		{
			get
			{
				if (_DeleteGroupCommand == null)
				{
					// Calls DeleteGroup directly on the invoking thread, because the delete itself
					// is asynchronous.
					_DeleteGroupCommand = new RelayCommand(param =>
					{
						if (param != null && param is AddressGroup)
						{
							AddressGroup ag = (AddressGroup)param;
							if (ag.DatabaseID.HasValue)
								DeleteGroup(ag.DatabaseID.Value);
						}
					}, param => true);
				}
				return (_DeleteGroupCommand);
			}
		}

		public ICommand AddGroupCommand
		{
			get
			{
				if (_AddGroupCommand == null)
				{
					// Takes no group and ignores its parameter. AddGroup runs on a worker thread.
					_AddGroupCommand = new RelayCommand(param =>
					{
						BackgroundWorker bw = new BackgroundWorker();
						bw.DoWork += new DoWorkEventHandler((s, args) =>
						{
							AddGroup();
						});

						bw.RunWorkerAsync();
					}, param => true);
				}
				return (_AddGroupCommand);
			}
		}
		#endregion
		#endregion
	}
}
