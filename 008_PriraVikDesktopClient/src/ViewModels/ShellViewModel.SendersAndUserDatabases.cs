/*
 * Loads the signed-in user's sender, FSMS server, cafe, account, translation and address
 * databases, and builds the user's group list and permissions. Each database load runs on a
 * BackgroundWorker while a status dialog, keyed by a per-job GUID, is opened, updated and closed
 * through the event aggregator. The worker's DoWork fills local lists. RunWorkerCompleted then
 * installs them into the Senders collection and the shared server services, matching sender
 * references by DatabaseID. Group and user IDs taken from AuthenticatedUser scope every provider
 * query, so LoadUserPermissions must fill AuthenticatedUser.Groups before a database load if
 * group-scoped data is wanted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Security.CryptographyHelper;
using PriraVik.DataHelper.Security.CryptographyHelper.Exceptions;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Services;
using PriraVik.Desktop.Client.Views;
using PriraVik.Logging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using CommonServiceLocator;
using Unity;
using Message = PriraVik.Client.Infrastructure.Message;
using Group = PriraVik.Client.Infrastructure.Authentication.Group;

namespace PriraVik.Desktop.Client.ViewModels
{
	public partial class ShellViewModel : BaseViewModel
	{
		/// <summary>
		/// Publishes an informational message and nothing else. The payload is ignored, and no
		/// server setting changes.
		/// </summary>
		private void FSMSServerSetDefault(string paylod = "")
		{
			var msg = new Message
			{
				Title = "Set Default FSMS",
				MessageContents = "The event `FSMSServerSetDefaultEvent` is obsolete.  Please set your default primary and secondary servers in the sender database."
			};
			_eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
		}

		private void FSMSServerReloadList(string payload = "")
		{
			try
			{
				// The list is fetched off the calling thread. IFSMSServers is updated only in the
				// completed handler, and only when the fetch raised no error and returned a
				// non-null list.
				var w = new BackgroundWorker();

				w.WorkerReportsProgress = true;
				w.WorkerSupportsCancellation = false;
				// Resolved before the worker starts, so DoWork only calls into an already-built
				// object.
				var srv = _container.Resolve<IFSMSServerLists>();
				_LoadedFSMSServers = new List<FSMSServer>();
				w.DoWork += (s, args) =>
				{
					_LoadedFSMSServers = srv.GetAllowedServers();
				};
				w.RunWorkerCompleted += (s, args) =>
				{
					var isrv = _container.Resolve<IFSMSServers>();
					if (args.Error == null && _LoadedFSMSServers != null)
					{
						isrv.SetServers(_LoadedFSMSServers);
					}
				};
				w.RunWorkerAsync();
			}
			catch (Exception)

			{
			}
			// Runs right after RunWorkerAsync without waiting for the worker, so it sees whatever
			// servers IFSMSServers held before this reload finishes.
			SetDefaultFSMS();
		}

		private void ReloadSendersServersWebServices()
		{
			ReloadingSendersServersWebServices = true;
			ReloadingSenderSettingSender = true;
			// The same GUID goes on the open, update and cancel events, so they all address this
			// one status dialog.
			var processID = Guid.NewGuid().ToString();
			var openStatusWindowData = new OpenStatusEvent
			{
				AllowCancel = false,
				JobGUID = processID,
				Message = "Loading Users databases",
				Title = "Loading Databases"
			};
			_eventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
			// Captured before the reload so the same sender can be reselected by DatabaseID
			// afterwards.
			var selectedSender = SelectedSenders;
			var w = new BackgroundWorker();

			w.WorkerReportsProgress = true;
			w.WorkerSupportsCancellation = true;
			// Unauthenticated users query with a null user ID and no groups. Groups whose GroupId
			// is null are skipped, so groups 3, null and 5 give the list [3, 5].
			int? UserId = null;
			List<int> Groups = new List<int>();
			if (AuthenticatedUser.IsAuthenticated)
			{
				foreach (Group grp in AuthenticatedUser.Groups)
				{
					if (grp.GroupId.HasValue)
						Groups.Add(grp.GroupId.Value);
				}
				UserId = AuthenticatedUser.UserId;
			}

			List<Sender> senderz = new List<Sender>();
			List<FSMSServer> serverz = new List<FSMSServer>();
			w.DoWork += delegate (object s, DoWorkEventArgs args)
			{
				var theAccounts = _container.Resolve<IWebServiceAccountProvider>();
				//We need to load DB 1 before we can use the securedDB GetAccounts...
				if (theAccounts != null)
				{
					// The provider is cast to IUserLoadableDatabase. If it does not implement that
					// interface, the cast throws, and the error reaches RunWorkerCompleted as
					// args.Error.
					UpdateStatus("Loading " + ((IUserLoadableDatabase)theAccounts).DatabaseName + " Database...", processID);

					((IUserLoadableDatabase)theAccounts).LoadSecuredUserDatabase(UserId, Groups, true, _container);
				}

				UpdateStatus("Loading Senders Database...", processID);

				var provider = _container.Resolve<ISenderProvider>();
				if (provider != null)
					senderz = provider.Get(UserId, Groups, true);

				var srvProvider = _container.Resolve<IFSMSServerProvider>();
				if (srvProvider != null)
				{
					UpdateStatus("Loading FSMS Server Database...", processID);

					serverz = srvProvider.Get(UserId, Groups, true);
				}

				// Queued to the UI thread without waiting. It reselects against whatever Senders
				// holds when it runs: the earlier sender if one with the same DatabaseID is
				// present, otherwise the first sender.
				Application.Current.Dispatcher.BeginInvoke(
				  new Action(() =>
				  {
					  ReloadingSenderSettingSender = true;
					  if (selectedSender == null)
					  {
						  if (Senders != null && Senders.Count > 0)
							  SelectedSenders = Senders[0];
					  }
					  else if (Senders.Where(k => k.DatabaseID == selectedSender.DatabaseID).Count() > 0)
					  {
						  SelectedSenders = Senders.Where(k => k.DatabaseID == selectedSender.DatabaseID).FirstOrDefault();
						  OnPropertyChanged("SelectedSenders");
					  }
					  else if (Senders.Count > 0)
					  {
						  SelectedSenders = Senders[0];
						  OnPropertyChanged("SelectedSenders");
					  }
					  ReloadingSenderSettingSender = false;
				  }));
			};

			w.RunWorkerCompleted += (s, args) =>
			{
				// On failure, the user sees the message and the status dialog is closed, and
				// Senders and the server lists stay as they were.
				if (args.Error != null)
				{
					_eventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message
					{
						Title = "Loading Databases",
						MessageContents = "The databases could not be loaded: " + args.Error.Message
					});
					_eventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
					return;
				}
				// Rebuilds the list sorted by Name and leaves out ReturnAddressOnly senders.
				Senders = new ObservableCollection<Sender>();
				foreach (var item in senderz.OrderBy(k => k.Name))
				{
					if (!item.ReturnAddressOnly)
					{
						// Swaps the sender's default server for the loaded instance with the same
						// DatabaseID. If the sender references server 7 and serverz contains
						// server 7, that object replaces it. With no match, the sender keeps its
						// own object.
						if (item.DefaultFSMServer != null && item.DefaultFSMServer.DatabaseID.HasValue && serverz != null && serverz.Count(k => k.DatabaseID == item.DefaultFSMServer.DatabaseID) > 0)
						{
							item.DefaultFSMServer = serverz.First(k => k.DatabaseID == item.DefaultFSMServer.DatabaseID);
						}
						var theAccounts = _container.Resolve<IWebServiceAccounts>();
						if (item.WebServicesMeter != null && item.WebServicesMeter.DatabaseID.HasValue && theAccounts != null)
						{
							// Same swap for the web services meter, using the credentials loaded
							// into IWebServiceAccounts.
							if (theAccounts.Credentials.Where(k => k.DatabaseID == item.WebServicesMeter.DatabaseID).Count() > 0)
								item.WebServicesMeter = theAccounts.Credentials.Where(k => k.DatabaseID == item.WebServicesMeter.DatabaseID).First();
						}
						Senders.Add(item);
					}
				}
				// This selection replaces whatever the dispatched reselection chose if it ran
				// earlier.
				if (Senders.Count > 0)
					SelectedSenders = Senders[0];

				var fsmssrv = _container.Resolve<IFSMSServers>();
				if (serverz != null)
				{
					fsmssrv.SetServers(serverz);
					// Starts a second background fetch of allowed servers. If that fetch succeeds,
					// its result replaces the list just set.
					FSMSServerReloadList("");
				}
				var data = new StatusCancel
				{
					JobGUID = processID
				};
				_eventAggregator.GetEvent<StatusDialogCanceled>().Publish(data);
			};
			w.RunWorkerAsync();
		}

		/// <summary>
		/// Publishing the cancel event is marshalled to the UI dispatcher, so this can be called
		/// from any thread.
		/// </summary>
		private void CloseStatusDialog(string processID)
		{
			Application.Current.Dispatcher.BeginInvoke(
							  new Action(() =>
							  {
								  var data = new StatusCancel
								  {
									  JobGUID = processID
								  };
								  _eventAggregator.GetEvent<StatusDialogCanceled>().Publish(data);
							  }));
		}

		private void LoadUsersDatabase()
		{
			var processID = Guid.NewGuid().ToString();
			var openStatusWindowData = new OpenStatusEvent
			{
				AllowCancel = false,
				JobGUID = processID,
				Message = "Loading Users databases",
				Title = "Loading Databases"
			};
			_eventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);

			var w = new BackgroundWorker();

			w.WorkerReportsProgress = true;
			w.WorkerSupportsCancellation = true;

			int? UserId = null;
			List<int> Groups = new List<int>();
			if (AuthenticatedUser.IsAuthenticated)
			{
				foreach (Group grp in AuthenticatedUser.Groups)
				{
					if (grp.GroupId.HasValue)
						Groups.Add(grp.GroupId.Value);
				}
				UserId = AuthenticatedUser.UserId;
			}
			// Stays true until the completed handler finishes, on both the error and success
			// paths.
			_loadingUserDatabases = true;

			List<Sender> senderz = new List<Sender>();
			List<FSMSServer> serverz = new List<FSMSServer>();
			// Filled from IFSMCafeProvider and installed into IPriraVikShipManagerCafes on
			// completion.
			List<FSMSServer> cafez = new List<FSMSServer>();
			w.DoWork += (s, args) =>
			{
				var theAccounts = _container.Resolve<IWebServiceAccountProvider>();
				//We need to load DB 1 before we can use the securedDB GetAccounts...
				if (theAccounts != null)
				{
					UpdateStatus("Loading " + ((IUserLoadableDatabase)theAccounts).DatabaseName + " Database...", processID);

					((IUserLoadableDatabase)theAccounts).LoadSecuredUserDatabase(UserId, Groups, true, _container);
				}


				// Loaded through the same IUserLoadableDatabase cast as the accounts, with the
				// same user and groups.
				var Fcafes = _container.Resolve<IFSMCafeAccountProvider>();
				//We need to load DB 1 before we can use the securedDB GetAccounts...
				if (Fcafes != null)
				{
					UpdateStatus("Loading " + ((IUserLoadableDatabase)Fcafes).DatabaseName + " Database...", processID);

					((IUserLoadableDatabase)Fcafes).LoadSecuredUserDatabase(UserId, Groups, true, _container);
				}
				var srvProvider = _container.Resolve<IFSMSServerProvider>();
				if (srvProvider != null)
				{
					UpdateStatus("Loading FSMS Server Database...", processID);
					serverz = srvProvider.Get(UserId, Groups, true);
				}

				var CafeProvider = _container.Resolve<IFSMCafeProvider>();
				if (CafeProvider != null)
				{
					UpdateStatus("Loading PriraVik Ship Manager Software Database...", processID);
					cafez = CafeProvider.Get(UserId, Groups, true);
				}

				UpdateStatus("Loading Integration Translations...", processID);
				var trans = _container.Resolve<ITranslations>();
				// The resolved translations object is not null-checked, unlike the providers
				// above.
				trans.Load("");


				UpdateStatus("Loading Senders Database...", processID);

				var provider = _container.Resolve<ISenderProvider>();
				if (provider != null)
					senderz = provider.Get(UserId, Groups, true);

				UpdateStatus("Loading Address Database...", processID);

				// The address book load is queued to the UI thread, and DoWork does not wait for
				// it before completing.
				Application.Current.Dispatcher.BeginInvoke(
				  new Action(() =>
				  {
					  var ab = _container.Resolve<ISharedAddressBook>();
					  if (ab != null)
					  {
						  ab.LoadAddressBook("");
					  }
				  }));
			};

			w.RunWorkerCompleted += (s, args) =>
			{ 
				if (args.Error != null)
				{
					_eventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message
					{
						Title = "Loading Databases",
						MessageContents = "The databases could not be loaded: " + args.Error.Message
					});
					_loadingUserDatabases = false;
					CloseStatusDialog(processID);
					return;
				}
				// Before populating, the status dialog is published again with the same job data.
				Thread.Sleep(50);
				_eventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
				Senders = new ObservableCollection<Sender>();
				foreach (var item in senderz.OrderBy(k => k.Name))
				{
					UpdateStatus("Populating sender: " + item.Name, processID);
					if (!item.ReturnAddressOnly)
					{
						if (item.DefaultFSMServer != null && item.DefaultFSMServer.DatabaseID.HasValue && serverz != null && serverz.Count(k => k.DatabaseID == item.DefaultFSMServer.DatabaseID) > 0)
						{
							item.DefaultFSMServer = serverz.First(k => k.DatabaseID == item.DefaultFSMServer.DatabaseID);
						}
						
						// Same DatabaseID swap as the primary server, applied to the secondary
						// server.
						if (item.DefaultSecondaryFSMServer != null && item.DefaultSecondaryFSMServer.DatabaseID.HasValue && serverz != null && serverz.Count(k => k.DatabaseID == item.DefaultSecondaryFSMServer.DatabaseID) > 0)
						{
							item.DefaultSecondaryFSMServer = serverz.First(k => k.DatabaseID == item.DefaultSecondaryFSMServer.DatabaseID);
						}
						var theAccounts = _container.Resolve<IWebServiceAccounts>();
						if (item.WebServicesMeter != null && item.WebServicesMeter.DatabaseID.HasValue && theAccounts != null)
						{
							if (theAccounts.Credentials.Where(k => k.DatabaseID == item.WebServicesMeter.DatabaseID).Count() > 0)
								item.WebServicesMeter = theAccounts.Credentials.Where(k => k.DatabaseID == item.WebServicesMeter.DatabaseID).First();
						}
						Senders.Add(item);
					}
				}
				UpdateStatus("Populating sender list...", processID);
				if (Senders.Count > 0)
					SelectedSenders = Senders[0];

				UpdateStatus("Populating FSMS Servers...", processID);
				var fsmssrv = _container.Resolve<IFSMSServers>();
				if (serverz != null)
				{
					fsmssrv.SetServers(serverz);
					FSMSServerReloadList("");
				}
				UpdateStatus("Populating FSM Servers...", processID);
				var fsmsCafesrv = _container.Resolve<IPriraVikShipManagerCafes>();
				if (fsmsCafesrv != null)
				{
					fsmsCafesrv.SetServers(cafez);
					// The first loaded cafe server becomes the default. With none loaded, the
					// default is left unchanged.
					if (cafez.Count > 0)
						fsmsCafesrv.DefaultServer = fsmsCafesrv.Servers[0];
				}

				UpdateStatus("Selecting Default Integration...", processID);
				// Runs only after Senders and the server services are populated, since the
				// integration and title depend on them.
				SetSelectedIntegration();
				SetMeterOnTitle();

				// If DoWork throws, RunWorkerCompleted shows the error, installs no lists and
				// still clears the flag, so the steps after sign-in go on.
				_loadingUserDatabases = false;
				CloseStatusDialog(processID);
			};
			w.RunWorkerAsync();
		}

		private void DisplayDotNetError()
		{

			var udW = "https://dotnet.microsoft.com/download/dotnet-framework-runtime";
			// The latest installed framework version is compared with a fixed threshold. Below it,
			// a WinForms Yes/No box is shown, and Yes opens the download page with Process.Start.
			var ver = _container.Resolve<IDotNetVersion>().LatestVersion;
			if (ver < new Version("5.7.0"))
			{
				var strMessage = "PriraVik Toolbox will require Microsoft.NET version 4.7.x in the near future." +

							 "The latest version installed on your system is: " + ver.ToString() +
							 " We recommend updating to the latest version of .NET." +
							 "Would you like to be redirected to the latest version of the .NET Framework?";
				var recLinks = System.Windows.Forms.MessageBox.Show(strMessage, "Microsoft .NET Version",
				   System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
				if (recLinks == System.Windows.Forms.DialogResult.Yes)
				{
					Process.Start(udW);
				}
			}
		}

		/// <summary>
		/// Any exception is swallowed, so a failed status update never stops a database load.
		/// </summary>
		private void UpdateStatus(string msg, string id)
		{
			try
			{


				var statusData = new StatusUpdateMessage
				{
					JobGUID = id,
					Message = msg
				};
				// Wait returns once BeginInvoke has queued the publish, not once the dialog shows
				// the text. The worker thread is therefore held only briefly.
				Task task = Task.Run(() =>
				{
					Application.Current.Dispatcher.BeginInvoke(
						  new Action(() => EventAggregator.GetEvent<StatusDialogUpdate>().Publish(statusData)));

				});
				task.Wait();
			}
			catch (Exception)
			{

			}
		}

		private void LoadUserPermissions()
		{
			// Permissions are cleared first, so an unauthenticated user ends up with none rather
			// than the previous user's.
			ClearUsersPermissions();
			if (AuthenticatedUser.IsAuthenticated)
			{
				var theSecurityProvider = _container.Resolve<ISecurityProvider>();
				// Groups are rebuilt only when a user ID exists. With no parent group, the result
				// is an empty list.
				if (AuthenticatedUser.UserId.HasValue)
				{
					List<Group> groups = new List<Group>();
					if (AuthenticatedUser.ParentGroup != null)
					{
						// Requires the parent group to carry a GroupId, since Value is read
						// without a check.
						var securityGroups = theSecurityProvider.Group_GetList(AuthenticatedUser.ParentGroup.GroupId.Value);
						foreach (var g in securityGroups)
						{
							AddGroupToList(g, ref groups);
						}
					}
					AuthenticatedUser.Groups = groups;
				}

				//load the users permissions...
				var perms = _container.Resolve<IUserSecurityPermissions>();
				perms.Clear();
				// Secured items are fetched for the user and parent group and added to the cleared
				// permission set. The menus are then refreshed from that set.
				var securedItems = theSecurityProvider.SecuredItem_GetItems(AuthenticatedUser.UserId, AuthenticatedUser.ParentGroup);
				perms.Add(securedItems);
				UserPermissions = perms;
				UpdateMenuSecurity();
			}
		}

		/// <summary>
		/// Converts a security group into an authentication group and walks up its Parent chain,
		/// adding each ancestor once by GroupId. If A's parent is B and B's parent is C, and the
		/// list from the provider holds A and B, the result is [A, B, C], because B and C are
		/// skipped the second time.
		/// </summary>
		private void AddGroupToList(PriraVik.Client.Infrastructure.Security.Group g, ref List<Group> groups)
		{
			if (g != null)
			{
				Group grp = new Group();
				grp.GroupId = g.ID;
				grp.GroupName = g.Name;
				if (groups.Where(k => k.GroupId == grp.GroupId).Count() < 1)
					groups.Add(grp);

				if (g.Parent != null)
					AddGroupToList(g.Parent, ref groups);
			}
		}
	}
}
