/*
 * Backs a popup that looks up UK addresses by postal code. The search runs on a background task
 * behind a status dialog and sets the bound Addresses list through the dispatcher. Picking an
 * address publishes a UKAddressSelectedEvent and closes the popup, while clear resets the form.
 * Each time the popup opens, Focus is turned off and then back on after a short delay so the view
 * can move focus again.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Views;
using System;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
	public class UKAddressFinderPopupViewModel : PopupViewModelBase, IUKAddressFinderPopupViewModel
	{
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		private IDispatcher _Dispatcher;
		private IApplicationCommands _Commands;
		private List<UKAddress> _Addresses;
		private bool _Focus;
		private string _PostalCode;
		private RelayCommand _SearchCommand;
		private RelayCommand _SelectAddressCommand;
		private RelayCommand _CancelCommand;
		private RelayCommand _ClearCommand;

		/// <summary>
		/// The dispatcher and command services are resolved from the container rather than
		/// injected. The popup starts Closed, and the constructor subscribes the handler that
		/// Dispose removes.
		/// </summary>
		public UKAddressFinderPopupViewModel(IUKAddressFinderPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "SCREEN Title!", "PELVAVIO Shipping", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Closed)
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			_Dispatcher = _Container.Resolve<IDispatcher>();
			_Commands = _Container.Resolve<IApplicationCommands>();
			Addresses = new List<UKAddress>();
			PostalCode = "";
			Focus = false;
			Caption = Resources.PostalCodeSearchForm;
			PropertyChanged += UKAddressFinderPopupViewModel_PropertyChanged;
		}

		private void UKAddressFinderPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
			{
				// Focus is dropped first so that the bound value goes from false to true on every
				// open. The 200 ms wait runs off the UI thread, and the dispatcher performs the
				// assignment on the UI thread.
				Focus = false;
				Exception exOutput = null;
				Task.Run(() =>
				{
					Thread.Sleep(200);
				}).ContinueWith(antecedent =>
				{
					_Dispatcher.BeginInvoke(new Action(() => { Focus = true; }), null);
					if (exOutput != null)
					{
						var location = MethodBase.GetCurrentMethod().Name;
						_Logger.Log(location + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
					}
				}, TaskContinuationOptions.OnlyOnRanToCompletion);
			}
		}

		public List<UKAddress> Addresses
		{
			get { return _Addresses; }
			set
			{
				_Addresses = value;
				OnPropertyChanged("Addresses");
			}
		}

		public string PostalCode
		{
			get { return _PostalCode; }
			set
			{
				_PostalCode = value;
				OnPropertyChanged("PostalCode");
			}
		}

		public bool Focus
		{
			get { return _Focus; }
			set
			{
				_Focus = value;
				OnPropertyChanged("Focus");
			}
		}

		private void Search(string postal)
		{
			_Commands.StatusDialogOpen(Resources.Searching, Caption);
			UKAddressReply reply = new UKAddressReply();
			Exception exOutput = null;
			// The lookup runs on the thread pool, and a null postal code is sent as empty. A reply
			// flagged Error is turned into an exception so that it shares the logging and message
			// path of a thrown failure.
			Task.Run(() =>
			{
				try
				{
					var lookup = _Container.Resolve<IUKAddressLookup>();
					reply = lookup.SearchAddresses(postal ?? "", new UKAddressLookupProviderSetting());
					if (reply.Error)
						throw new Exception(reply.Message);
				}
				catch (Exception ex)
				{
					exOutput = ex;
				}
			}).ContinueWith(antecedent =>
			{
				// Addresses is set on the UI thread from whatever reply holds: the service's
				// reply, including an error reply, or the empty reply created above if the lookup
				// threw.
				_Dispatcher.BeginInvoke(new Action(() => { Addresses = reply.Addresses; }), null);
				if (exOutput != null)
				{
					var location = MethodBase.GetCurrentMethod().Name;
					_Logger.Log(location + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
					_Commands.DisplayMessage(Resources.Error, exOutput.Message);
				}
				// The status dialog opened at the start is closed on both the success path and the
				// failure path.
				_Commands.StatusDialogClose();
			}, TaskContinuationOptions.OnlyOnRanToCompletion);
		}

		public void Dispose()
		{
			PropertyChanged -= this.UKAddressFinderPopupViewModel_PropertyChanged;
		}

		public ICommand SearchCommand
		{
			get
			{
				// Commands are created on first access and cached, and like the others, this one
				// can always execute.
				if (_SearchCommand == null)
				{
					_SearchCommand = new RelayCommand(param =>
					{
						Search(PostalCode);
					}, param => true);
				}
				return _SearchCommand;
			}
		}

		public ICommand SelectAddressCommand
		{
			get
			{
				if (_SelectAddressCommand == null)
				{
					_SelectAddressCommand = new RelayCommand(param =>
					{
						// A parameter that is not a UKAddress is ignored, and the popup stays
						// open.
						if (param != null && param is UKAddress)
						{
							var address = (UKAddress)param;
							_EventAggregator.GetEvent<UKAddressSelectedEvent>().Publish(address);
							WindowState = PopupWindowState.Closed;
						}
					}, param => true);
				}
				return _SelectAddressCommand;
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(param =>
					{
						WindowState = PopupWindowState.Closed;
					}, param => true);
				}
				return _CancelCommand;
			}
		}

		public ICommand ClearCommand
		{
			get
			{
				if (_ClearCommand == null)
				{
					_ClearCommand = new RelayCommand(param =>
					{
						// A new empty list replaces the results, so the Addresses setter raises a
						// change for the view.
						PostalCode = "";
						Focus = true;
						Addresses = new List<UKAddress>();
					}, param => true);
				}
				return _ClearCommand;
			}
		}
	}
}
