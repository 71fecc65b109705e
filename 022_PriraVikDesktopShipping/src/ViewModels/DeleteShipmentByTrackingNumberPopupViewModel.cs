/*
 * Three popup view models for shipping deletes and dry ice details. None of them changes stored
 * data directly: each builds payloads or copies and publishes them through the event aggregator,
 * and subscribers do the work. In the delete-by-identifier path, DeleteCommand first asks for
 * confirmation on a background worker. Delete then builds search criteria and resolves its
 * services from the container. It queries matching shipments on a second worker and publishes one
 * package-delete list. Each popup hides itself by setting WindowState to Minimized rather than
 * closing its view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Shipping.ViewModels
{
	/// <summary>
	/// Deletes every package whose chosen identifier matches the typed ID. The user picks the
	/// identifier kind in SelectedShipmentType and types the value in ID.
	/// </summary>
	public class DeleteShipmentByTrackingNumberPopupViewModel : PopupViewModelBase, IDeleteShipmentByTrackingNumberPopupViewModel
	{
		#region Constructor...
		public DeleteShipmentByTrackingNumberPopupViewModel(IDeleteShipmentByTrackingNumberPopupView view,
			IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry)
			: base(view, container, "Delete Package", "Shipping", "DeleteShipment", PopupWindowState.Minimized)
		{
			ID = "";
			Title = "";
			// Assigning through the property setter, not the field, also sets Caption to "Delete
			// Package".
			this.SelectedShipmentType = DeleteShipmentType.TrackingNo;
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
		}
		#endregion


		#region Properties...
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		private string _Title;
		public string Title
		{
			get { return _Title; }
			set { _Title = value; OnPropertyChanged("Title"); }
		}
		private DeleteShipmentType _SelectedShipmentType;
		/// <summary>
		/// The caption only tells TrackingNo apart from the other kinds. TrackingNo gives "Delete
		/// Package", and any other kind, such as InvoiceNumber, gives "Delete Shipment".
		/// </summary>
		public DeleteShipmentType SelectedShipmentType
		{
			get { return _SelectedShipmentType; }
			set
			{ 
				_SelectedShipmentType = value; 
				OnPropertyChanged("SelectedShipmentType");
				if (value == DeleteShipmentType.TrackingNo)
				{
					this.Caption = "Delete Package";
				}
				else
				{
					this.Caption = "Delete Shipment";
				}
			}

		}

		private string _ID;
		public string ID
		{
			get { return _ID; }
			set { _ID = value; OnPropertyChanged("ID"); }
		}
		#endregion

		#region Commands...

		/// <summary>
		/// Closes the popup window.
		/// </summary>
		private RelayCommand _CloseCommand;
		public ICommand CloseCommand
		{
			get
			{
				if (_CloseCommand == null)
				{
					// Close clears ID and resets the kind through its setter, so the next opening
					// starts blank and the caption returns to "Delete Package".
					_CloseCommand = new RelayCommand(param =>
					{
						this.WindowState = PopupWindowState.Minimized;
						this.ID = "";
						this.SelectedShipmentType = DeleteShipmentType.TrackingNo;
					},
					param => true
					);
				}
				return _CloseCommand;
			}
		}

		/// <summary>
		/// Asks for confirmation and deletes the matching packages.
		/// </summary>
		private RelayCommand _DeleteCommand;
		public ICommand DeleteCommand
		{
			get
			{
				if (_DeleteCommand == null)
				{
					_DeleteCommand = new RelayCommand(param =>
					{
						//Show a confirmation before applying the changes.
						DialogBox db = new DialogBox();
						// Title and message use the enum member name, so choosing TrackingNo with
						// ID "ABC" gives "Delete by TrackingNo" and "...a TrackingNo of ABC?".
						db.Title = "Delete by " + this.SelectedShipmentType.ToString();
						db.Message = "Are you sure you wish to delete all packages with a " + this.SelectedShipmentType.ToString() + " of " + this.ID + "?";
						db.Buttons.Yes = true;
						db.Buttons.No = true;
						// status starts as Ok and only Yes leads to Delete. No, any other answer,
						// or an exception in DoWork before the assignment leaves nothing deleted.
						var status = DialogBoxStatus.Ok;

						BackgroundWorker worker = new BackgroundWorker();
						worker.WorkerReportsProgress = true;
						worker.WorkerSupportsCancellation = false;
						// status is a captured local. It is written here and read in
						// RunWorkerCompleted, which runs only after DoWork has finished.
						worker.DoWork += (s, args) =>
						{
							DialogBoxService dbService = _Container.Resolve<DialogBoxService>();
							status = dbService.Show(db);
						};

						worker.RunWorkerCompleted += (s, args) =>
						{
							if (status == DialogBoxStatus.Yes)
							{
								Delete();
							}
						};
						worker.RunWorkerAsync();
					},
					param => true
					);
				}
				return _DeleteCommand;
			}
		}
		
		#endregion

		/// <summary>
		/// Searches for shipments matching the typed ID and publishes a package delete for each
		/// non-freight match. It then minimizes the popup and asks the history search to refresh.
		/// </summary>
		private void Delete()
		{
			// A null, empty or whitespace-only ID returns without any message, and the popup stays
			// open.
			if (ID == null || ID.Trim() == "") return;

			//Get Search Criteria
			int? UserId = null;
			List<int> groups = new List<int>();
			IUser user = _Container.Resolve<IUser>();
			if (user != null)
			{
				if (user.IsAuthenticated)
				{
					UserId = user.UserId;
					foreach (Group group in user.Groups)
					{
						if (group.GroupId.HasValue) groups.Add(group.GroupId.Value);
					}
				}
			}

			List<ShipmentSearchCriteria> criteriaList = new List<ShipmentSearchCriteria>();
			// Every search leaves out the shipments already deleted, as its first entry. The
			// criterion for the selected type is added after it.
			criteriaList.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, ShipmentStatus.Deleted, null));
			// The value is upper-cased and trimmed before matching, so " 1z99 " is searched as
			// "1Z99".
			string newId = ID.ToUpper().Trim();
			// Each kind maps to one Equals criterion on its search field. A kind matched by no
			// case adds nothing, and the search then runs with the status filter alone.
			switch (SelectedShipmentType)
			{
				case DeleteShipmentType.InvoiceNumber:
					criteriaList.Add(new ShipmentSearchCriteria(SearchType.Inv, SearchQualifier.Equals, newId, null));
					break;
				case DeleteShipmentType.MasterTrackingNo:
					criteriaList.Add(new ShipmentSearchCriteria(SearchType.MasterTrackingNumber, SearchQualifier.Equals, newId, null));
					break;
				case DeleteShipmentType.OpenShipID:
					criteriaList.Add(new ShipmentSearchCriteria(SearchType.OpenShipIndex, SearchQualifier.Equals, newId, null));
					break;
				case DeleteShipmentType.PONumber:
					criteriaList.Add(new ShipmentSearchCriteria(SearchType.PO, SearchQualifier.Equals, newId, null));
					break;
				case DeleteShipmentType.ReferenceNumber:
					criteriaList.Add(new ShipmentSearchCriteria(SearchType.Ref, SearchQualifier.Equals, newId, null));
					break;
				case DeleteShipmentType.TrackingNo:
					criteriaList.Add(new ShipmentSearchCriteria(SearchType.TrackingNumber, SearchQualifier.Equals, newId, null));
					break;
			}

			//Get the Shipping Engine used to Ship the package(s).
			ITransactionStore transactionStore = _Container.Resolve<ITransactionStore>();
			// Each missing dependency publishes a message and returns before any worker starts.
			// The popup then stays open and no status update is sent.
			if (transactionStore == null)
			{
				Message a = new Message();
				a.Title = "Transaction Store Missing";
				a.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(a);
				return;
			}
			// The shipping engine is obtained from the transaction store and cast to
			// IShippingEngine. A null result stops the delete with a message.
			var shippingEngine = (IShippingEngine)transactionStore.ResolveTransacationProvider(typeof(IShippingEngine));
			if (shippingEngine == null)
			{
				Message message = new Message();
				message.Title = "Ship Service";
				message.MessageContents = "The shipping  service is missing, please verify the module is in the framework.";
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
				return;
			}
			//Get the Shipment Database.
			IShipmentProvider database = _Container.Resolve<IShipmentProvider>();
			if (database == null)
			{
				Message message = new Message();
				message.Title = "Shipment Database";
				message.MessageContents = "The shipping database is missing, please verify the module is in the framework.";
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
				return;
			}

			BackgroundWorker worker = new BackgroundWorker();
			worker.WorkerReportsProgress = true;
			worker.WorkerSupportsCancellation = true;
			// The status text is published before the worker starts, so it shows while the search
			// runs.
			_EventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Deleting Shipment");

			var deleteFromProvider = false;
			if (SelectedShipmentType == DeleteShipmentType.TrackingNo || SelectedShipmentType == DeleteShipmentType.MasterTrackingNo) deleteFromProvider = true;
			List<DeleteReply> replies = new List<DeleteReply>();
			string Error = "";
			int count = 0;
			// Error is a captured local. It is set here on failure and read by RunWorkerCompleted
			// after DoWork ends.
			worker.DoWork += (s, args) =>
			{
				List<string> approvedDeleteShipments = new List<string>();
				try
				{
					//Get all matching records.
					var shipments = database.Get(criteriaList, UserId, groups, true).ToList().OrderBy(k => k.OpenShipmentID);
					count = shipments.Count();
					List<DeleteShipmentOrPackagePayload> shipmentToDelete = new List<DeleteShipmentOrPackagePayload>();
					// The flag makes the freight message appear at most once per run, even when
					// several freight shipments match. Freight matches are left out of the
					// payload.
					bool isFreightShipmentId = false;
					foreach (ShipmentWriteBackInformation shipment in shipments)
					{
						if (shipment.ServiceType == ServiceType.PriraVikFreightPriority || shipment.ServiceType == ServiceType.PriraVikFreightEconomy)
						{
							//Set variable to display error message if needed.
							if (isFreightShipmentId == false)
							{
								Message a = new Message();
								a.Title = "Delete Error";
								a.MessageContents = "Deleting of PriraVik Freight is not required.";
								_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(a);
								isFreightShipmentId = true;
							}
						}
						else
						{
							// Every non-freight match becomes a Package-level delete, including
							// searches by master tracking number. The identifying fields are
							// copied from the found record.
							DeleteShipmentOrPackagePayload ds = new DeleteShipmentOrPackagePayload();
							ds.DeleteMethod = DeleteShipmentOrPackagePayload.DeleteType.Package;
							ds.OpenShipID = shipment.OpenShipmentID;
							ds.MasterTrackingNumber = shipment.MasterTrackingNumber;
							ds.TrackingNumber = shipment.TrackingNumber;
							ds.AccountNumber = shipment.AccountNumber;
							ds.Service = shipment.ServiceType;
							ds.ShipDate = shipment.ShipDate;
							shipmentToDelete.Add(ds);
						}
					}

					// An empty list means no matches or only freight matches. With freight
					// matches, both the freight message and "Nothing to Delete" are shown.
					if (shipmentToDelete.Count < 1)
					{
						Message a = new Message();
						a.Title = "Delete Error";
						a.MessageContents = "Nothing to Delete";
						_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(a);
						// This return leaves only the DoWork lambda. RunWorkerCompleted still
						// runs, minimizes the popup and publishes the refresh.
						return;
					}
					_EventAggregator.GetEvent<DeleteShipmentOrPackageEvent>().Publish(shipmentToDelete);
				}
				catch (Exception ex)
				{
					// The exception is stored instead of rethrown, and its message is shown once
					// the worker completes.
					Error = "Error: " + ex.Message.ToString();
				}
			};

			// Completion always minimizes the popup and publishes "done" on
			// SearchShipmentHistoryEvent, whether items were deleted, nothing matched or an error
			// occurred. ID is not cleared here; only CloseCommand clears it.
			worker.RunWorkerCompleted += (s, args) =>
			{
				if (!string.IsNullOrEmpty(Error))
				{
					Message a = new Message();
					a.Title = "Delete Error";
					a.MessageContents = Error;
					_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(a);
				}
				this.WindowState = PopupWindowState.Minimized;
				_EventAggregator.GetEvent<SearchShipmentHistoryEvent>().Publish("done");
			};
			worker.RunWorkerAsync();
		}
	}

	/// <summary>
	/// Confirms a delete for packages that the caller places in Shipments. The user chooses between
	/// deleting the packages and deleting the whole shipment of the first entry.
	/// </summary>
	public class DeleteShipmentPopupViewModel : PopupViewModelBase, IDeleteShipmentPopupViewModel
	{
		#region Constructor...
		public DeleteShipmentPopupViewModel(IDeleteShipmentPopupView view,
			IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry)
			: base(view, container, "Delete Package/Shipment", "Shipping", "DeletePackageOrShipment", PopupWindowState.Minimized)
		{
			// Both flag setters call SetMessage while Shipments is still null; its null check
			// sends them to the single-item texts. Message and an empty Shipments list are then
			// set explicitly.
			this.ShowPackage = true;
			this.ShowShipment = true;
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			this.Message = "Are you sure you wish to delete the following package or shipment?";
			this.Shipments = new List<DeleteShipment>();
		}
		#endregion


		#region Properties...
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		private bool _ShowPackage;
		private string _DeletePackageButtonText;
		public bool ShowPackage
		{
			get { return _ShowPackage; }
			set 
			{ 
				_ShowPackage = value; 
				OnPropertyChanged("ShowPackage");
				SetMessage();
			}
		}

		public string DeletePackageButtonText
		{
			get { return _DeletePackageButtonText; }
			set
			{
				_DeletePackageButtonText = value;
				OnPropertyChanged("DeletePackageButtonText");
			}
		}

		private bool _ShowShipment;
		public bool ShowShipment
		{
			get { return _ShowShipment; }
			set 
			{
				_ShowShipment = value; 
				OnPropertyChanged("ShowShipment");
				SetMessage();
			}
		}

		/// <summary>
		/// Picks the button text and prompt from Shipments and the two flags. More than one entry
		/// gives plural texts whatever the flags, so 3 entries give "...the 3 selected packages?".
		/// With both flags false and at most one entry, Message is left unchanged. The underscore
		/// marks the access-key letter in the button text.
		/// </summary>
		private void SetMessage()
		{
			if (this.Shipments != null && this.Shipments.Count > 1)
			{
				DeletePackageButtonText = "Delete _Packages";
				Message = "Are you sure you wish to delete the " + this.Shipments.Count.ToString() + " selected packages?";
			}
			else
			{
				DeletePackageButtonText = "Delete _Package";
				if (this.ShowShipment == true && this.ShowPackage == true)
				{
					this.Message = "Are you sure you wish to delete the following package or shipment?";
				}
				else if (this.ShowShipment == true)
				{
					this.Message = "Are you sure you wish to delete the following shipment?\n\nDeleting the shipment will void all of the shipment’s packages.";
				}
				else if (this.ShowPackage == true)
				{
					this.Message = "Are you sure you wish to delete this package?";
				}
			}
		}

		private List<DeleteShipment> _Shipments;
		/// <summary>
		/// More than one entry forces ShowShipment to false, and that setter refreshes the texts.
		/// Setting zero or one entry neither re-enables ShowShipment nor calls SetMessage, so
		/// earlier texts remain.
		/// </summary>
		public List<DeleteShipment> Shipments
		{
			get { return this._Shipments; }
			set 
			{
				this._Shipments = value; 
				OnPropertyChanged("Shipments");
				if (value != null && value.Count > 1)
				{
					ShowShipment = false;
				}
			}
		}

		private string _Message;
		public string Message
		{
			get { return _Message; }
			set { _Message = value; OnPropertyChanged("Message"); }
		}
		#endregion

		#region Commands...
		/// <summary>
		/// Close
		/// </summary>
		private RelayCommand _CancelCommand;
		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(param =>
					{
						// Cancel drops the selection but leaves ShowShipment and ShowPackage as
						// they were.
						Shipments = null;
						this.WindowState = PopupWindowState.Minimized;
					},
					param => true
					);
				}
				return _CancelCommand;
			}
		}


		/// <summary>
		/// Deletes the whole shipment of the first selected package.
		/// </summary>
		private RelayCommand _DeleteShipmentCommand;
		public ICommand DeleteShipmentCommand
		{
			get
			{
				if (_DeleteShipmentCommand == null)
				{
					// Only Shipments[0] is used, sent as a single Shipment-level delete. The
					// command needs at least one entry, because indexing a null or empty list
					// throws.
					_DeleteShipmentCommand = new RelayCommand(param =>
					{
						List<DeleteShipmentOrPackagePayload> shipmentToDelete = new List<DeleteShipmentOrPackagePayload>();
						DeleteShipmentOrPackagePayload ds = new DeleteShipmentOrPackagePayload();
						ds.DeleteMethod = DeleteShipmentOrPackagePayload.DeleteType.Shipment;
						ds.OpenShipID = this.Shipments[0].OpenShipID;
						ds.MasterTrackingNumber = this.Shipments[0].MasterTrackingNumber;
						ds.TrackingNumber = this.Shipments[0].TrackingNumber;
						ds.AccountNumber = this.Shipments[0].AccountNumber;
						ds.Service = this.Shipments[0].Service;
						ds.ShipDate = this.Shipments[0].ShipDate;
						shipmentToDelete.Add(ds);
						_EventAggregator.GetEvent<DeleteShipmentOrPackageEvent>().Publish(shipmentToDelete);
						this.WindowState = PopupWindowState.Minimized;
					},
					param => true
					);
				}
				return _DeleteShipmentCommand;
			}
		}

		/// <summary>
		/// Deletes the selected packages.
		/// </summary>
		private RelayCommand _DeletePackageCommand;
		public ICommand DeletePackageCommand
		{
			get
			{
				if (_DeletePackageCommand == null)
				{
					// Builds one payload per entry, in list order. The type is taken from each
					// entry's DeleteMethod.
					_DeletePackageCommand = new RelayCommand(param =>
					{
						List<DeleteShipmentOrPackagePayload> shipmentToDelete = new List<DeleteShipmentOrPackagePayload>();
						foreach (DeleteShipment shipment in this.Shipments)
						{
							DeleteShipmentOrPackagePayload.DeleteType dType = DeleteShipmentOrPackagePayload.DeleteType.Package;
							// Piece deletes are sent as a package delete, and shipment deletes as a
							// shipment delete. An unlisted DeleteType keeps the Package default
							// set above.
							switch (shipment.DeleteMethod)
							{
								case DeleteType.PieceUnconfirmed:
								case DeleteType.PieceConfirmed:
									dType = DeleteShipmentOrPackagePayload.DeleteType.Package;
									break;
								case DeleteType.ShipmentUnconfirmed:
								case DeleteType.ShipmentConfirmed:
									dType = DeleteShipmentOrPackagePayload.DeleteType.Shipment;
									break;
							}
							DeleteShipmentOrPackagePayload ds = new DeleteShipmentOrPackagePayload();
							ds.DeleteMethod = dType;
							ds.OpenShipID = shipment.OpenShipID;
							ds.MasterTrackingNumber = shipment.MasterTrackingNumber;
							ds.TrackingNumber = shipment.TrackingNumber;
							ds.AccountNumber = shipment.AccountNumber;
							ds.Service = shipment.Service;
							ds.ShipDate = shipment.ShipDate;
							shipmentToDelete.Add(ds);
						}
						// The whole list goes out in one event. Shipments is kept after the popup
						// is minimized.
						_EventAggregator.GetEvent<DeleteShipmentOrPackageEvent>().Publish(shipmentToDelete);
						this.WindowState = PopupWindowState.Minimized;
					},
					param => true
					);
				}
				return _DeletePackageCommand;
			}
		}
		#endregion



	}

	/// <summary>
	/// Edits dry ice details in a popup. On close it publishes a copy to a package,
	/// outbound-shipment or returns-shipment event, chosen by LANNEVELForm and Returns.
	/// </summary>
	public class DryIceViewModel : PopupViewModelBase, IDryIceViewModel
	{
		#region Constructor...
		public DryIceViewModel(IDryIceView view,
			IEventAggregator eventAggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry)
			: base(view, container, "Dry Ice", "Shipping", "DryIce", PopupWindowState.Minimized)
		{
			_eventaggregator = eventAggregator;
			_container = container;
			_logger = logger;
			_securityRegistry = securityRegistry;
			// The DryIce setter stores a clone of this new object.
			this.DryIce = new DryIce();
			this.Returns = false;
			this.WeightTypes = new ObservableCollection<WeightType>();
			LoadWeightTypes();
		}
		#endregion

		#region Properties...

		private bool _LANNEVELForm;

		public bool LANNEVELForm
		{
			get { return _LANNEVELForm; }
			set
			{
				_LANNEVELForm = value;
				OnPropertyChanged("LANNEVELForm");
			}
		}

		private bool _Returns;

		public bool Returns
		{
			get { return _Returns; }
			set
			{
				_Returns = value;
				OnPropertyChanged("Returns");
			}
		}

		private DryIce _DryIce;
		public DryIce DryIce
		{
			get { return _DryIce; }
			// The setter stores a clone, so later changes to the caller's object do not reach the
			// form. A null value keeps the old object but still raises PropertyChanged.
			set { if (value != null) _DryIce = value.CloneObject(); OnPropertyChanged("DryIce"); }
		}

		private Microsoft.Practices.Prism.Events.IEventAggregator _eventaggregator;
		private Unity.IUnityContainer _container;
		private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
		private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _securityRegistry;

		private ObservableCollection<WeightType> _WeightTypes;
		#endregion

		/// <summary>
		/// Fills WeightTypes with the enum's values. The Contains check drops repeats, since
		/// Enum.GetValues returns one entry per named member, including members that share a value.
		/// </summary>
		private void LoadWeightTypes()
		{
			this.WeightTypes = new ObservableCollection<WeightType>();
			foreach (object obj in Enum.GetValues(typeof(WeightType)))
			{
				if (!this.WeightTypes.Contains((WeightType)obj)) this.WeightTypes.Add((WeightType)obj);
			}
		}
		public ObservableCollection<WeightType> WeightTypes
		{
			get { return _WeightTypes; }
			set
			{
				_WeightTypes = value;
				OnPropertyChanged("WeightTypes");
			}
		}

		#region Commands...
		/// <summary>
		/// Closes the popup window.
		/// </summary>
		private RelayCommand _CloseCommand;
		public ICommand CloseCommand
		{
			get
			{
				if (_CloseCommand == null)
				{
					_CloseCommand = new RelayCommand(param =>
					{
						// A clone with IsEnabled set to true is published, so subscribers never
						// hold the instance the form keeps editing.
						DryIce d = this.DryIce.CloneObject();
						((SpecialServicesBaseObject)d).IsEnabled = true;
						// LANNEVELForm takes precedence: a package-level update is sent even when
						// Returns is true. Otherwise Returns chooses between the returns and
						// outbound shipment events.
						if (this.LANNEVELForm == true)
						{
							this._eventaggregator.GetEvent<UpdateDryIcePackageEvent>().Publish(d);
						}
						else
						{
							if (this.Returns == true)
							{
								this._eventaggregator.GetEvent<UpdateDryIceShipmentReturnsEvent>().Publish(d);
							}
							else
							{
								this._eventaggregator.GetEvent<UpdateDryIceShipmentEvent>().Publish(d);
							}
						}
						this.WindowState = PopupWindowState.Minimized;
					},
					param => true
					);
				}
				return _CloseCommand;
			}
		}

		/// <summary>
		/// Clears the dry ice details.
		/// </summary>
		private RelayCommand _ClearCommand;
		public ICommand ClearCommand
		{
			get
			{
				if (_ClearCommand == null)
				{
					_ClearCommand = new RelayCommand(param =>
					{
						// Setting FocusStart to false first makes the later true assignment a
						// change, even when it was already true.
						FocusStart = false;
						// Assigning through the setter stores a clone of the fresh DryIce.
						this.DryIce = new DryIce();
						FocusStart = true;
					},
					param => true
					);
				}
				return _ClearCommand;
			}
		}

		private RelayCommand _CancelCommand;
		/// <summary>
		/// Cancel only minimizes. Unlike Close it publishes nothing, so unsent edits stay in DryIce
		/// for the next opening.
		/// </summary>
		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(param =>
					{
						this.WindowState = PopupWindowState.Minimized;
					},
					param => true
					);
				}
				return _CancelCommand;
			}
		}
		#endregion
	}
}
