/*
 * Formats the transit-time text of a rate charge and provides the commands that add, delete and
 * edit commodity lines in the current request, plus teardown for the view model. Adding validates
 * CurrentCommodity, appends it to ScreenInformation.Items.CommoditiesInRequest, and may also save
 * it to the commodity database on a background worker. It then copies TotalCustomsValue into
 * Shipment.CustomsValue and resets the entry form. Editing takes a line out of the request and
 * loads it into CurrentCommodity, so it returns only through the add command. Dispose detaches
 * event handlers, asks any running batch to cancel, and empties the held collections.
 */
using System;
using System.CodeDom;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Printing;
using System.Security.Authentication;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Common;
using PriraVik.BusinessObjects.ShipRequestService;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Exceptions;
using PriraVik.Client.Infrastructure.Grid;
using PriraVik.Client.Infrastructure.SecurityService;
using PriraVik.Client.Infrastructure.Utility;
using PriraVik.Desktop.Controls;
using PriraVik.Desktop.Integration.Configuration;
using PriraVik.Desktop.Integration.Wizard.RatingInteraction;
using PriraVik.Desktop.Rating.Batches;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utility;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using Commodity = PriraVik.BusinessObjects.Commodity;
using Package = PriraVik.BusinessObjects.Shipping.Package;
using ProfileItem = PriraVik.BusinessObjects.UserProfile.ProfileItem;



using ViewModelBase = PriraVik.Client.Infrastructure.ViewModelBase;
using Message = PriraVik.Client.Infrastructure.Message;
namespace PriraVik.Desktop.Rating.ViewModels
{
	public partial class RatingViewModel : ViewModelBase, IRatingViewModel
	{
		#region Shipment build methods		

		/// <summary>
		/// Writes its result back into charge.TimeInTransit.FormattedTransitTime. If the incoming
		/// text is null, empty or whitespace, the result is the empty string. Freight services get
		/// text rebuilt from DeliveryDate ("ddd MM.dd.yyyy", with the day abbreviation in the
		/// current culture) plus PublishedDeliveryTime. All other services keep their existing
		/// text.
		/// </summary>
		private void BuildCharges(ref ExportCustomCharge charge, ServiceType service)
		{
			string transitTime = string.Empty;			
			// The existing formatted text only acts as a switch here; the freight branches ignore
			// its content and build new text.
			if (!string.IsNullOrWhiteSpace(charge.TimeInTransit.FormattedTransitTime))
			{				
				// The match is a substring test on the upper-cased service name, so any service
				// whose name contains FREIGHT in any letter case takes this branch.
				if (service.ToString().ToUpper().Contains("FREIGHT"))
				{
					// A positive guarantee surcharge in any one of the list, multi-weight or net
					// charge sets is enough to add the "Guaranteed on: " prefix.
					if (charge.ListCharge.Surcharge_FREIGHT_GUARANTEE > 0 ||
						charge.MultiWeightCharge.Surcharge_FREIGHT_GUARANTEE > 0 || 
						charge.NetCharge.Surcharge_FREIGHT_GUARANTEE > 0)
					{
						transitTime = "Guaranteed on: " + charge.TimeInTransit.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + charge.TimeInTransit.PublishedDeliveryTime;
					}
					else 
					{
						transitTime = charge.TimeInTransit.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + charge.TimeInTransit.PublishedDeliveryTime;
					}
				}
				else 
				{
					transitTime = charge.TimeInTransit.FormattedTransitTime;
				}
			}
			
			charge.TimeInTransit.FormattedTransitTime = transitTime;
		}
		#endregion

		#region Commands

        /// <summary>
        /// Created on first access and cached in _CommodityAddCommand. Its can-execute always
        /// returns true, and the action does nothing while CurrentCommodity is null.
        /// </summary>
        public ICommand CommodityAddCommand
        {
            get
            {
                if (_CommodityAddCommand == null)
                {
                    _CommodityAddCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (CurrentCommodity != null)
                            {
                                string validateMessage = CurrentCommodity.Validate();
                                // A non-empty message means the commodity is invalid. The message
                                // is shown and the form stays untouched, so the user can correct
                                // it and retry.
                                if (validateMessage.Length > 0)
                                {
                                    Message message = new Message()
                                    {
                                        Title = "Commodity Error",
                                        MessageContents = validateMessage,
                                    };

                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                }
                                else
                                {
                                    // The line joins the request before any database insert
                                    // starts, so a failed insert later does not take it back out
                                    // of the request.
                                    ScreenInformation.Items.CommoditiesInRequest.Add(CurrentCommodity.GetItem());

                                    // The database insert runs only when the user asked for it and
                                    // no loaded commodity already has the ID
                                    // SelectedCommodityCode. The database item's ID is replaced by
                                    // that selected code.
                                    if (AddCommodityToDatabase && _Commodities.Count(k => k.ID == SelectedCommodityCode) < 1)
                                    {
                                        Commodity c = CurrentCommodity.GetDatabaseItem();
                                        c.ID = SelectedCommodityCode;
                                        InsertCommodity(c);                                        
                                    }

                                    //update customs value in the shipment object
                                    if (ScreenInformation.Items.TotalCustomsValue.HasValue)
                                    {
                                        // The total is read after the list has changed. When it
                                        // has no value, Shipment.CustomsValue keeps its previous
                                        // value.
                                        Shipment.CustomsValue = ScreenInformation.Items.TotalCustomsValue.Value;
                                    }

                                    // These resets happen only on success, leaving the form ready
                                    // for the next line.
                                    CurrentCommodity = new Models.Commodity();
                                    SelectedCommodityCode = null;
                                    CommodityScreenFocusManager.CommodityID = true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string s = ex.Message;
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return _CommodityAddCommand;
            }
        }

		/// <summary>
		/// Returns silently when _CanAddCommodity is false. An empty or null ID is reported through
		/// DisplayMessageEvent and nothing is saved.
		/// </summary>
		private void InsertCommodity(Commodity c)
		{
			if (!_CanAddCommodity)
			{
				return;
			}

			if (string.IsNullOrEmpty(c.ID))
			{
				Message message = new Message();
				message.Title = "Commodity ID Required";
				message.MessageContents = "A Commodity ID must be provided to Add New commodity to the database.";
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
				return;
			}

			// Both owner IDs stay null unless an authenticated user is resolved. For example, an
			// authenticated user with a parent group gets both values here, and the setting below
			// then keeps only one.
			int? UserId = null;
			int? GroupId = null;
			IUser currentUser = _Container.Resolve<IUser>();
			if (currentUser != null && currentUser.IsAuthenticated)
			{
				UserId = currentUser.UserId;
				if (currentUser.ParentGroup != null)
				{
					GroupId = currentUser.ParentGroup.GroupId;
				}
			}

			// Exactly one of UserId and GroupId is passed on. With user-level inserts the group is
			// dropped; otherwise the user is dropped, making the commodity group-owned.
			if (_InsertCommoditesAtUserLevel)
			{
				GroupId = null;				
			}
			else
			{
				UserId = null;				
			}

			// The provider call runs in DoWork on a thread-pool thread, so the UI stays responsive
			// during the insert. UserId, GroupId and c are captured by the lambdas.
			var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
			worker.DoWork += (s, args) =>
			{
				ICommodityProvider db = _Container.Resolve<ICommodityProvider>();
				// A null provider skips the insert without raising an error, so the completed
				// handler still adds c.
				if (db != null)
				{
					db.Insert(c, UserId, GroupId);
				}
			};
			// The completed handler runs on the thread that started the worker, here the UI
			// thread. It adds c to Commodities only when DoWork completed without an error.
			worker.RunWorkerCompleted += (s, args) =>
			{
				if (args.Error != null)
				{
					Message message = new Message();
					message.Title = "Commodity Error";
					message.MessageContents = args.Error.Message;
					_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
					return;
				}
				Commodities.Add(c);
			};
			worker.RunWorkerAsync();
		}

        /// <summary>
        /// Only parameters of the shipping Commodity type are handled; anything else, including
        /// null, is ignored. Removing an item not in the list leaves the list unchanged.
        /// </summary>
        public ICommand CommodityDeleteCommand
        {
            get
            {
                if (_CommodityDeleteCommand == null)
                {
                    _CommodityDeleteCommand = new RelayCommand((param) =>
                    {
                        if (param is PriraVik.BusinessObjects.Shipping.Commodity)
                        {
                            PriraVik.BusinessObjects.Shipping.Commodity c = (PriraVik.BusinessObjects.Shipping.Commodity)param;
                            ScreenInformation.Items.CommoditiesInRequest.Remove(c);

                            //update customs value in the shipment object
                            if (ScreenInformation.Items.TotalCustomsValue.HasValue)
                            {
                                // As with adding, the shipment's customs value follows the
                                // request's total after the removal.
                                Shipment.CustomsValue = ScreenInformation.Items.TotalCustomsValue.Value;
                            }
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return _CommodityDeleteCommand;
            }
        }

        /// <summary>
        /// The selected line is removed from the request and rebuilt as an editable model that
        /// carries the country list. It is back in the request, and Shipment.CustomsValue is
        /// updated, only after the add command succeeds.
        /// </summary>
        public ICommand CommodityEditCommand
        {
            get
            {
                if (_CommodityEditCommand == null)
                {
                    _CommodityEditCommand = new RelayCommand((param) =>
                    {
                        if (param is PriraVik.BusinessObjects.Shipping.Commodity)
                        {
                            PriraVik.BusinessObjects.Shipping.Commodity c = (PriraVik.BusinessObjects.Shipping.Commodity)param;
                            ScreenInformation.Items.CommoditiesInRequest.Remove(c);

                            CurrentCommodity = new Models.Commodity(c, ScreenCollections.Countries);
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return _CommodityEditCommand;
            }
        }
		#endregion
		#region IDisposable Members

		// dispose all objects
		public void Dispose()
		{
			#region EventAggregator event unsubscriptions
			// Unsubscribing with the same handler delegates stops the aggregator from delivering
			// these events to this instance once it is disposed.
			_EventAggregator.GetEvent<UpdateSmartPostDetailEvent>().Unsubscribe(this.UpdateSmartPostDetail);
			_EventAggregator.GetEvent<SelectedSenderIDChanged>().Unsubscribe(this.SenderChanged);
			_EventAggregator.GetEvent<UserProfileReloadList>().Unsubscribe(this.ReloadRatingProfile);
			_EventAggregator.GetEvent<UserProfileReloadProfile>().Unsubscribe(this.UpdateProfile);
			_EventAggregator.GetEvent<UpdateHandlingChargeEvent>().Unsubscribe(this.UpdateHandlingCharge);
			_EventAggregator.GetEvent<AddressBookSendAddressToScreen>().Unsubscribe(this.AddressSendToScreen);
			_EventAggregator.GetEvent<AddressBookReloadCompleted>().Unsubscribe(this.RebindAddressBook);
			_EventAggregator.GetEvent<BrokerEvent>().Unsubscribe(this.UpdateClearanceBrokerage);
			_EventAggregator.GetEvent<SpotQuoteEulaCancelledEvent>().Unsubscribe(this.CollapseSpotQuoteTab);
			_EventAggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(this.HandleDatabaseUpdate);
			_EventAggregator.GetEvent<ReloadSettingsEvent>().Unsubscribe(LoadFSQSettings);
			_EventAggregator.GetEvent<IntegrationWizardObjectLoadedEvent>().Unsubscribe(this.LoadIntegrationWizardObject);
			_EventAggregator.GetEvent<SettingsSaved>().Unsubscribe(this.ReloadSettings);
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(this.UpdateBatchStatus);
			_EventAggregator.GetEvent<BatchStarted>().Unsubscribe(this.BatchStarted);
			_EventAggregator.GetEvent<BatchComplete>().Unsubscribe(this.BatchComplete);
			_EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(this.BatchRecordProcessed);
			_EventAggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(this.LoadBatches);
			#endregion
			// The null checks let Dispose run even when these objects were never created.
			if (_ScreenInformation != null)
			{
				_ScreenInformation.PropertyChanged -= _ScreenInformation_PropertyChanged;
			}

			// remove package collection updated event
			if (_Packages != null)
			{
				// The handler is detached before _Packages.Clear below, so clearing the collection
				// does not run _Packages_CollectionChanged.
				_Packages.CollectionChanged -= _Packages_CollectionChanged;
			}

			// BatchCancel is published with _batchProcessingGUID so that batch processing tied to
			// that ID can stop. Because _BatchInfo is set to null afterwards, a second Dispose
			// call does not publish the cancel again.
			if (_BatchInfo != null)
			{
                // signal the batch processing to cancel
			    _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
				if (_BatchInfo.Items != null)
				{
					_BatchInfo.Items.Clear();
				}
				if (_BatchInfo.Columns != null)
				{
					_BatchInfo.Columns.Clear();
				}
				if (_BatchInfo.ImportValuesToExportOrPrint != null)
				{
					_BatchInfo.ImportValuesToExportOrPrint.Clear();
				}
				_BatchInfo = null;
			}       
			
			if (_Packages != null)
			{
				_Packages.Clear();
			}
		    // Only _Packages is released here; the other lists are emptied but kept referenced.
		    _Packages = null;
			if (_RatingPackageList != null)
			{
				_RatingPackageList.Clear();
			}
            if (_Batches != null)
            {
                _Batches.Clear();
            }

            if (_RatingProfileItems != null)
			{
				_RatingProfileItems.Clear();			
			}
            if (_SenderAccountList != null)
            {
                _SenderAccountList.Clear();
            }

		}
		#endregion


	}
}
