/*
 * Replaces the packages of shipments with boxes the user picks in a popup, as an
 * integration-wizard action keyed on the EventID entry in Values. ApplyAction resolves a shared
 * IBatchPackageCollection and opens AddPackagesToShipmentPopupViewModel through OpenPopupWindow on
 * the UI dispatcher. It then polls _wait until PackageSelectedEvent clears it. AddPackage turns
 * each selected BoxItem into a Package carrying the shipment's references, and PackageCount is
 * then set from the rebuilt list. A batch keeps one selection until a completion event resets it,
 * while each shipment about to be published gets a fresh selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Misc;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
    {
	/// <summary>
	/// Empty settings type returned by SettingType.
	/// </summary>
	[Serializable()]
	public class AddPackageToBatchSettings
		{
		public AddPackageToBatchSettings()
			{ }
		}

	public class AddPackageToShipmentAction : IAction
		{
		#region properties

		private IEventAggregator _EventAggregator = null;
		private IUnityContainer _Container = null;
		private ILogger _Logger = null;
		private IUserSecurityPermissions _SecurityRegistry;
		/// <summary>
		/// Same event ID values as the commodity action, so both actions react to the same wizard
		/// events.
		/// </summary>
		public const string FILE_PROCESSED_EVENT = "FileProcessedFromLink_20160816_NZ";
		public const string AFTER_BATCH_PROCESS_COMPLETE = "AfterBatchProcessIsComplete_20161024_0715_nz";
		public const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = "BFRE_OBJ_PUB_20160805_NZ";
		#endregion

		/// <summary>
		/// Set before the popup opens and cleared by any PackageSelectedEvent; ApplyAction blocks
		/// in a sleep loop while it is true.
		/// </summary>
		private bool _wait = false;

		#region constructor/destructor

		public AddPackageToShipmentAction(IEventAggregator eventaggregator, IUnityContainer container,
		                                  ILogger logger, IUserSecurityPermissions securityRegistry)
			{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;

			// Subscribed once per instance; setWait ignores the payload, so any
			// PackageSelectedEvent ends the wait.
			_EventAggregator.GetEvent<PackageSelectedEvent>().Subscribe((s) => { setWait(s); });

			}

		#endregion

		#region implementation

		private void setWait(string s)
			{
			_wait = false;
			}

		public void ApplyAction(ref Dictionary<string, object> Values, object settings)
			{
			string _EventID = "";

			if (Values.Count(k => k.Key == "EventID") > 0)
				_EventID = Convert.ToString(Values.First(k => k.Key == "EventID").Value);

			// Shared selection state: Populated and SelectedBoxes persist between calls until a
			// reset case clears them.
			IBatchPackageCollection p = _Container.Resolve<IBatchPackageCollection>();
			switch (_EventID)
				{
				// The popup only opens when nothing is populated yet, so every shipment in a batch
				// gets the boxes chosen for the first one.
				case "Shipping_BEFORE_BATCH_20150313":
					if (!p.Populated)
						{
						_wait = true;
						BackgroundWorker worker = new BackgroundWorker();
						worker.DoWork += (s, args) =>
						                 {
						                 Application.Current.Dispatcher.BeginInvoke((Action)delegate()
						                                                                 {
						                                                                 AddPackagesToShipmentPopupViewModel vm =
						                                                                 	_Container
						                                                                 		.Resolve<AddPackagesToShipmentPopupViewModel>();
						                                                                 _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
						                                                                 });
						                 };
						worker.RunWorkerAsync();
						while (_wait)
							{
							System.Threading.Thread.Sleep(30);
							}
						}

					// With an empty selection, this branch leaves the shipment's packages
					// untouched, unlike the publish case below.
					if (p.Populated)
						{
						// Check if there are any boxes selected
						if (p.SelectedBoxes.Count > 0)
							{
							// Put the boxes in the packages of the shipment
							if (Values.Count(k => k.Key == "Object") > 0)
								{
								// Expects the Object entry to be a Shipment; any other type makes
								// the cast throw.
								Shipment sh = (Shipment)Values.First(k => k.Key == "Object").Value;
								AddPackage(sh, p.SelectedBoxes);
								int packageCount = 0;
                                    // For example, two selected boxes give two packages and a
                                    // PackageCount of 2.
                                    packageCount = sh.Packages.Count;
                                    sh.PackageCount = packageCount;
								}
							}
						}
					break;
				case BEFORE_OBJECT_PUBLISHED_EVENT_ID:
					if (Values.Count(k => k.Key == "Object") > 0)
						{
						object v = Values.First(k => k.Key == "Object").Value;
						// Any Object that is not a non-empty list starting with a Shipment returns
						// before the popup opens.
						if (v is List<object>)
							{
							List<object> objList = (List<object>)v;
							if (objList.Count < 1 || !(objList[0] is Shipment))
								return;
							Shipment sh = (Shipment)objList[0];
							// The popup opens for every published shipment, whatever Populated
							// says, and the poll interval is 100 ms.
							_wait = true;
							BackgroundWorker worker = new BackgroundWorker();
							worker.DoWork += (s, args) =>
							                 {
							                 Application.Current.Dispatcher.BeginInvoke((Action)delegate()
							                                                                 {
							                                                                 AddPackagesToShipmentPopupViewModel vm =
							                                                                 	_Container
							                                                                 		.Resolve<AddPackagesToShipmentPopupViewModel>();
							                                                                 _EventAggregator
							                                                                 	.GetEvent<OpenPopupWindow>().Publish(vm);
							                                                                 });
							                 };
							worker.RunWorkerAsync();
							while (_wait)
								{
								System.Threading.Thread.Sleep(100);
								}
							// Runs even when nothing was selected, so an empty selection clears
							// all packages. PackageCount mirrors the rebuilt package list.
							AddPackage(sh, p.SelectedBoxes);
							sh.PackageCount = sh.Packages.Count;
							// Cleared so the next published shipment prompts again.
							p.Populated = false;
							p.SelectedBoxes = new List<BoxItem>();
						    }
						}
					return;
				// Completion events discard the stored boxes, so the next batch or shipment opens
				// the popup again.
				case AFTER_BATCH_PROCESS_COMPLETE:
				case FILE_PROCESSED_EVENT:
				case "Shipping_AFTER_CREATE_SHIPMENT_20150313":
				case "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313":
				case "ShippingAFTER_CONFIRM_SHIPMENT_20150313":
					{
					p.Populated = false;
					p.SelectedBoxes = new List<BoxItem>();
					}
					break;
				default:
					return;
				}

			}

		/// <summary>
		/// Each BoxItem becomes one Package with NumberOfPackages 1, so a box listed twice yields
		/// two packages. Unit and currency values are mapped by member name through Enum.Parse,
		/// which throws if the name has no match in the shipping enum.
		/// </summary>
		private void AddPackage(Shipment shipment, List<PriraVik.BusinessObjects.BoxItem> box)
			{
			// Remove the account default package
			shipment.Packages.Clear();

			foreach (BoxItem b in box)
				{
				PriraVik.BusinessObjects.Shipping.Package p = new PriraVik.BusinessObjects.Shipping.Package();
				p.Dimensions = new PriraVik.BusinessObjects.Shipping.Dimensions();
				p.Dimensions.Height = b.Height;
				p.Dimensions.Length = b.Length;
				p.Dimensions.Width = b.Width;
				p.Dimensions.MeasurementType = (PriraVik.BusinessObjects.Shipping.DimensionMeasurementType)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.DimensionMeasurementType), b.Units.MemberName());
				p.NumberOfPackages = 1;
				p.SpecialServices = new PackageSpecialServices();
				// A declared value is attached only when the amount is positive; otherwise
				// SpecialServices stays without one.
				if (b.DeclaredValue != null && b.DeclaredValue.Amount > 0)
					{
					p.SpecialServices.DeclaredValue = new PriraVik.BusinessObjects.Shipping.Money();
					p.SpecialServices.DeclaredValue.Amount = b.DeclaredValue.Amount;
					p.SpecialServices.DeclaredValue.Currency = (PriraVik.BusinessObjects.Shipping.CurrencyOptions)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.CurrencyOptions), PriraVik.BusinessObjects.EnumNames.MemberName(b.DeclaredValue.Currency));
					}
				p.Weight = b.Weight.Weight;
				// The saved box's weight units (KG, Kilograms, ...) map to the shipping KGS, all others to LBS.
				p.WeightType = b.Weight.Units.ToString().StartsWith("K", StringComparison.OrdinalIgnoreCase) ? PriraVik.BusinessObjects.Shipping.WeightType.KGS : PriraVik.BusinessObjects.Shipping.WeightType.LBS;
				// References are copied field by field from the shipment, whose References is
				// dereferenced without a null check.
				p.References = new References();
				p.References.CustomerReference = shipment.References.CustomerReference;
				p.References.InvoiceNumber = shipment.References.InvoiceNumber;
				p.References.IsEnabled = true;
				p.References.PONumber = shipment.References.PONumber;
				p.References.RMA = shipment.References.RMANumber;
				p.References.ShipmentID = shipment.References.ID;
				shipment.Packages.Add(p);
				}
			}

		#endregion

		#region IAction Members

		/// <summary>
		/// There is no editing control; ObjectType and ProceedSet are fixed values for this action.
		/// </summary>
		public System.Type ControlForEditing
			{
			get { return null; }
			}

		public string Description
			{
			get { return "Shipping: Select Boxes"; }
			}

		public Type SettingType
			{
			get { return typeof(AddPackageToBatchSettings); }
			}

		public Type ObjectType
			{
			get { return typeof(string); }
			}

		public bool ProceedSet
			{
			get { return false; }
			}

		#endregion
		}
	}
