/*
 * Rates one batch row per call through the IRate service that the transaction store in the Unity
 * container provides. ProcessItem checks the supplied BatchInformation, keeps its container and
 * logger in fields, and may load rating profile items. It then picks one of five batch routines by
 * matching the integration item's GUID against fixed strings. Each routine fills gaps in the lite
 * shipment with PopulateShipmentLite, converts it to a full Shipment, validates it, calls Rate or
 * RateAll and sets default display flags. Four routines finish in BatchModifyReplies, which
 * adjusts handling charges, derives the row status and packs the IntegrationBatchReply;
 * BatchTransitTimes packs its own reply.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Rating.BusinessObjects.Enums;

namespace PriraVik.Desktop.Rating.Batches
{
    /// <summary>
    /// A Class that can process object batches.
    /// </summary>
    public class BatchProvider : IIntegrationBatchable
    {
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Set at the start of every ProcessItem call that gets past the null check.
        /// LookupCityState resolves the city service from this container and logs through _Logger,
        /// so helpers reached from ProcessItem rely on these fields having been assigned first.
        /// </summary>
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private bool _IsFSMSRateEngine = false;
        /// <summary>
        /// Recomputed on every ProcessItem call from the concrete rating service's type name. The
        /// converter, BatchModifyReplies and PopulateShipmentLite read it, so it must be set before
        /// any batch routine runs.
        /// </summary>
        public bool IsFSMSRateEngine
        {
            get
            {
                return this._IsFSMSRateEngine;
            }
            set
            {
                this._IsFSMSRateEngine = value;
            }
        } 
        private ProfileParser _Parser = new ProfileParser();

        /// <summary>
        /// Starts empty and is replaced only when AdditionalSettings carries a Profile. Because it
        /// is an instance field, a later call that passes no profile keeps the items loaded by an
        /// earlier call. BatchModifyReplies hands it to the handling charge handler.
        /// </summary>
        private List<ProfileItem> _RatingProfileItems = new List<ProfileItem>();
        private Profile _SelectedRatingProfile = new Profile();
        private DefaultProfile _DefaultProfile = new DefaultProfile();
        /// <summary>
        /// Turns a ShipmentLite into the full Shipment that the rating service takes. Each batch
        /// routine calls it once, after PopulateShipmentLite, and passes IsFSMSRateEngine.
        /// </summary>
        private PriraVik.Desktop.Rating.Utilities.ShipmentLiteToShipmentConverter _Converter = new PriraVik.Desktop.Rating.Utilities.ShipmentLiteToShipmentConverter();
        /// <summary>
        /// Re-resolved from the container on every LookupCityState call rather than held from
        /// construction.
        /// </summary>
        ICityService _CityService;

        /// <summary>
        /// Processes a batch item and rates it.
        /// </summary>
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            // All four parts must be present. A missing one produces an error reply instead of an
            // exception, because the container and logger are needed by every later step.
            if (information == null || information.Container == null || information.EventAggregator == null || information.Logger == null)
            {
                return new IntegrationBatchReply()
                {
                    Message = "Batch information not supplied.",
                    Error = true
                };
            }

            // Kept as fields so private helpers such as LookupCityState can reach them without
            // extra parameters.
            this._Container = information.Container;
            this._EventAggregator = information.EventAggregator;
            this._Logger = information.Logger;

            // Exact type comparison: an object of a class derived from Profile does not match, and
            // the profile items then stay as they were.
            if (information.AdditionalSettings != null && information.AdditionalSettings.GetType() == typeof(PriraVik.BusinessObjects.UserProfile.Profile))
            {
                this._SelectedRatingProfile = information.AdditionalSettings as PriraVik.BusinessObjects.UserProfile.Profile;
                // This runs before the try block, so an exception here, for example from reading
                // DatabaseID.Value when the id is unset, goes straight to the caller instead of
                // becoming an error reply.
                PriraVik.Client.Infrastructure.Services.ILoadUserProfile loadProfile = _Container.Resolve<PriraVik.Client.Infrastructure.Services.ILoadUserProfile>();
                this._RatingProfileItems = loadProfile.LoadedProfile(this._SelectedRatingProfile.DatabaseID.Value);
            }

            // Resolved from the supplied container. A null result is reported as an error reply.
            PriraVik.Client.Infrastructure.Services.ITransactionStore transactionStore = information.Container.Resolve<PriraVik.Client.Infrastructure.Services.ITransactionStore>();
            if (transactionStore == null)
            {
                return new PriraVik.Client.Infrastructure.Integration.IntegrationBatchReply()
                {
                    Message = "The Transaction Store is missing, please verify the module is in the framework.",
                    Error = true
                };
            }

            // The transaction store maps the IRate interface type to a provider object, and the
            // object is cast back to IRate. A null provider gives an error reply.
            PriraVik.BusinessObjects.Shipping.IRate rateService = (PriraVik.BusinessObjects.Shipping.IRate)transactionStore.ResolveTransacationProvider(typeof(PriraVik.BusinessObjects.Shipping.IRate));
            if (rateService == null)
            {
                return new PriraVik.Client.Infrastructure.Integration.IntegrationBatchReply()
                {
                    Message = "The rating service is missing, please verify the module is in the framework.",
                    Error = true
                };
            }

            // The engine flag depends on whether the concrete rating class's full name contains a
            // fixed namespace text, so it follows whichever provider is registered for this call.
            if (rateService.GetType().FullName.Contains("PriraVik.Shipping.LormeVik"))
            { IsFSMSRateEngine = true; }
            else
            { IsFSMSRateEngine = false; }

            // Neither service is null-checked. The routines read sender.CurrentSender inside
            // PopulateShipmentLite, and integrationService.IntegrationItems is read just below.
            PriraVik.Client.Infrastructure.Integration.IIntegrationService integrationService = _Container.Resolve<PriraVik.Client.Infrastructure.Integration.IIntegrationService>();
            PriraVik.Client.Infrastructure.Services.ICurrentSender sender = _Container.Resolve<PriraVik.Client.Infrastructure.Services.ICurrentSender>();

            // One reply object is created here and filled by whichever routine runs. If no routine
            // runs, it is returned as constructed.
            IntegrationBatchReply batchReply = new IntegrationBatchReply();

            try
            {
                // BatchID is compared with each registered integration item's GUID. With no match,
                // item is null and the reply is returned unfilled.
                IntegrationServiceItem item = integrationService.IntegrationItems.FirstOrDefault(i => i.IntegrationGUID == information.BatchID);

                if (item != null)
                {
                    // Exact string comparisons pick the routine: all services, a single service,
                    // transit times, small package plus LTL, or the import variant. A registered
                    // GUID that is not listed here also falls through to the unfilled reply.
                    if (item.IntegrationGUID == "BatchRate_All_ID_20151104")
                    {
                        //Rate All Batch
                        return BatchAllServices(information, rateService, sender, batchReply);
                    }
                    else if (item.IntegrationGUID == "BatchRate_Simple_ID_20151104")
                    {
                        //Rate One
                        return BatchSingleService(information, rateService, sender, batchReply);
                    }
                    else if (item.IntegrationGUID == "BatchTransitTimes_ID_20151104")
                    {
                        //Transit Times
                        return BatchTransitTimes(information, rateService, sender, batchReply);
                    }
                    else if (item.IntegrationGUID == "BatchRate_PkgLTL_ID_20170329")
                    {
                        //Rate Small PKg and LTL
                        return BatchAllSmallPkgAndLTL(information, rateService, sender, batchReply);
                    }
                    else if (item.IntegrationGUID == "BatchRating_ID_20190328")
                    {
                        //Rate LANNEVEL Imported Packages
                        return BatchRateImport(information, rateService, sender, batchReply);
                    }
                }



            }
            catch (Exception ex)
            {
                // Any exception from a routine becomes an error reply carrying the original input
                // and the exception text. This includes the InvalidCastException thrown when
                // InputObject is not a BatchInputLite.
                batchReply.Error = true;
                batchReply.InputObject = information.InputObject;
                batchReply.Message = ex.Message;
            }

            return batchReply;
        }

        /// <summary>
        /// Rates the row for the single service set on the shipment with IRate.Rate, so the reply
        /// list holds at most one entry.
        /// </summary>
        private IntegrationBatchReply BatchSingleService(BatchInformation information, IRate rateService, ICurrentSender sender, IntegrationBatchReply batchReply)
        {
            // Direct cast: an input of another type throws, and ProcessItem's catch turns that
            // into an error reply.
            PriraVik.Rating.BusinessObjects.Models.BatchInputLite _Input = (PriraVik.Rating.BusinessObjects.Models.BatchInputLite)information.InputObject;
            // Defaults must be filled in before conversion, because the converter and the
            // validation read the sender, recipient and packages set here.
            _Input.Shipment = PopulateShipmentLite(_Input.Shipment, sender);
            // Each routine sets its own BatchUniqueIDType on the input, next to the BatchType it
            // gives the reply object.
            _Input.BatchUniqueIDType = PriraVik.Rating.BusinessObjects.Enums.BatchUniqueIDType.UniqueServiceID;
            _Input.Shipment.UniqueBatchID = information.UniqueJobID;
            batchReply.BatchJobID = information.BatchID;

            // Per-row result that BatchModifyReplies completes: input, row index, status, batch
            // type, replies and the rated shipment.
            PriraVik.Desktop.Rating.Batches.BatchReply _ReplyObject = new BatchReply();
            _ReplyObject.InputObject = information.InputObject;
            if (information.RowIndex.HasValue)
            {
                _ReplyObject.RowIndex = information.RowIndex.Value;
            }
            // Created empty because BatchModifyReplies appends the replies to it with AddRange.
            _ReplyObject.Reply= new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();

            PriraVik.BusinessObjects.Shipping.Shipment s = _Converter.ConvertShipmentLiteToShipment(_Input.Shipment, IsFSMSRateEngine);
            List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _Replies = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();

            // Status starts as Rated. ValidateBatchRowObject may lower it to Not_Rated, and
            // BatchModifyReplies may later set Error.
            _ReplyObject.Status = Status.Rated;
            _ReplyObject.BatchType = BatchType.Rate;
            // When validation fails, the rating service is not called. An empty reply list then
            // goes to BatchModifyReplies, which keeps Not_Rated and the validation message.
            if (ValidateBatchRowObject(s, ref _ReplyObject))
            {
                _Replies.Add(rateService.Rate(s));
                // Display defaults are applied only after a rating call, so a row that fails
                // validation leaves the input's display flags untouched.
                SetBatchDefaults(_Input, _ReplyObject.BatchType);
            }
            return this.BatchModifyReplies(information, batchReply, _Input, _ReplyObject, s, ref _Replies);
        }

        /// <summary>
        /// Follows the same steps as BatchAllServices with RateAll, but uses the import unique ID
        /// type and BatchType. SetBatchDefaults treats this BatchType like RateAll in both of its
        /// switches.
        /// </summary>
        private IntegrationBatchReply BatchRateImport(BatchInformation information, IRate rateService, ICurrentSender sender, IntegrationBatchReply batchReply)
        {
            PriraVik.Rating.BusinessObjects.Models.BatchInputLite _Input = (PriraVik.Rating.BusinessObjects.Models.BatchInputLite)information.InputObject;
            _Input.Shipment = PopulateShipmentLite(_Input.Shipment, sender);
            _Input.BatchUniqueIDType = PriraVik.Rating.BusinessObjects.Enums.BatchUniqueIDType.UniqueServiceIDMPSImport;
            _Input.Shipment.UniqueBatchID = information.UniqueJobID;
            batchReply.BatchJobID = information.BatchID;

            PriraVik.Desktop.Rating.Batches.BatchReply _ReplyObject = new BatchReply();
            _ReplyObject.InputObject = information.InputObject;
            if (information.RowIndex.HasValue)
            {
                _ReplyObject.RowIndex = information.RowIndex.Value;
            }
            _ReplyObject.Reply = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();

            PriraVik.BusinessObjects.Shipping.Shipment s = _Converter.ConvertShipmentLiteToShipment(_Input.Shipment, IsFSMSRateEngine);
            _ReplyObject.Status = Status.Rated;
            _ReplyObject.BatchType = BatchType.RateLANNEVELImport;
            List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _Replies = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();
            if (ValidateBatchRowObject(s, ref _ReplyObject))
            {
                // The list returned by RateAll replaces the empty list created above.
                _Replies = rateService.RateAll(s);
                SetBatchDefaults(_Input, _ReplyObject.BatchType);
            }
            return this.BatchModifyReplies(information, batchReply, _Input, _ReplyObject, s, ref _Replies);
        }

        /// <summary>
        /// Rates every service that RateAll returns for the row, using the UniqueServiceIDBroker
        /// unique ID type and the RateAll BatchType.
        /// </summary>
        private IntegrationBatchReply BatchAllServices(BatchInformation information, IRate rateService, ICurrentSender sender, IntegrationBatchReply batchReply)
        {
            PriraVik.Rating.BusinessObjects.Models.BatchInputLite _Input = (PriraVik.Rating.BusinessObjects.Models.BatchInputLite)information.InputObject;
            _Input.Shipment = PopulateShipmentLite(_Input.Shipment, sender);
            _Input.BatchUniqueIDType = PriraVik.Rating.BusinessObjects.Enums.BatchUniqueIDType.UniqueServiceIDBroker;
            _Input.Shipment.UniqueBatchID = information.UniqueJobID;
            batchReply.BatchJobID = information.BatchID;

            PriraVik.Desktop.Rating.Batches.BatchReply _ReplyObject = new BatchReply();
            _ReplyObject.InputObject = information.InputObject;
            if (information.RowIndex.HasValue)
            {
                _ReplyObject.RowIndex = information.RowIndex.Value;
            }
            _ReplyObject.Reply = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();

            PriraVik.BusinessObjects.Shipping.Shipment s = _Converter.ConvertShipmentLiteToShipment(_Input.Shipment, IsFSMSRateEngine);
            _ReplyObject.Status = Status.Rated;
            _ReplyObject.BatchType = BatchType.RateAll;
            List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _Replies = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();
            if (ValidateBatchRowObject(s, ref _ReplyObject))
            { 
                _Replies = rateService.RateAll(s);
                SetBatchDefaults(_Input, _ReplyObject.BatchType);
            }
            return this.BatchModifyReplies(information, batchReply, _Input, _ReplyObject, s, ref _Replies);
        }

        /// <summary>
        /// Rates the row twice and merges both reply lists. The first pass uses the shipment as
        /// converted; the second runs on the same shipment after its LTL line items are removed.
        /// </summary>
        private IntegrationBatchReply BatchAllSmallPkgAndLTL(BatchInformation information, IRate rateService, ICurrentSender sender, IntegrationBatchReply batchReply)
        {
            PriraVik.Rating.BusinessObjects.Models.BatchInputLite _Input = (PriraVik.Rating.BusinessObjects.Models.BatchInputLite)information.InputObject;
            _Input.Shipment = PopulateShipmentLite(_Input.Shipment, sender);
            _Input.BatchUniqueIDType = PriraVik.Rating.BusinessObjects.Enums.BatchUniqueIDType.UniqueServiceIDPackAndLTL;
            _Input.Shipment.UniqueBatchID = information.UniqueJobID;
            batchReply.BatchJobID = information.BatchID;

            PriraVik.Desktop.Rating.Batches.BatchReply _ReplyObject = new BatchReply();
            _ReplyObject.InputObject = information.InputObject;
            if (information.RowIndex.HasValue)
            {
                _ReplyObject.RowIndex = information.RowIndex.Value;
            }
            _ReplyObject.Reply = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();
            PriraVik.BusinessObjects.Shipping.Shipment s = _Converter.ConvertShipmentLiteToShipment(_Input.Shipment, IsFSMSRateEngine);
            _ReplyObject.Status = Status.Rated;
            _ReplyObject.BatchType = BatchType.RateALLSmallPkgLTL;
            List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _Replies = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();
            List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _CurrentReplies = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();
            if (ValidateBatchRowObject(s, ref _ReplyObject))
            {
                // The first call includes whatever LTL line items came from the input.
                _CurrentReplies = rateService.RateAll(s);
                // The second pass runs only when the first produced at least one reply. An empty
                // or null first result leaves _Replies empty.
                if (_CurrentReplies != null && _CurrentReplies.Count > 0)
                {
                    _Replies.AddRange(_CurrentReplies);
                    // Clearing the line items changes the shared shipment for the second call.
                    // BatchModifyReplies then stores this cleared shipment as the row's Shipment.
                    s.LTL.LineItems = new List<LTLLineItem>();
                    _CurrentReplies = rateService.RateAll(s);
                    _Replies.AddRange(_CurrentReplies);
                }
                SetBatchDefaults(_Input, _ReplyObject.BatchType);
            }
            return this.BatchModifyReplies(information, batchReply, _Input, _ReplyObject, s, ref _Replies);
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first one, adding one line per failure
        /// to the message. For example, a row with no recipient country and service NONE gets two
        /// lines and the status Not_Rated.
        /// </summary>
        private bool ValidateBatchRowObject(PriraVik.BusinessObjects.Shipping.Shipment s, ref BatchReply replyObject)
        {
            string _Message = "";
            int _ErrorCount = 0;
            // A recipient needs either a zip or a city; the check fails only when both are blank.
            if (string.IsNullOrWhiteSpace(s.Recipient.Zip) && string.IsNullOrWhiteSpace(s.Recipient.City))
            {
                replyObject.Status = Status.Not_Rated;
                _Message += "Invalid Recipient Zip" + Environment.NewLine;
                _ErrorCount++;
            }
            if (string.IsNullOrWhiteSpace(s.Recipient.Country))
            {
                replyObject.Status = Status.Not_Rated;
                _Message += "Please map Recipient Country within Batch Profile" + Environment.NewLine;
                _ErrorCount++;
            }
            if (s.Service == ServiceType.NONE)
            {
                replyObject.Status = Status.Not_Rated;
                _Message += "Please map Service Type within Batch Profile" + Environment.NewLine;
                _ErrorCount++;
            }
            if (s.PackageType == PackageTypes.NotSelected)
            {
                replyObject.Status = Status.Not_Rated;
                _Message += "Please map Package Type within Batch Profile" + Environment.NewLine;
                _ErrorCount++;
            }
            // Upper-cases the sender city to catch a placeholder value left on the sender
            // regardless of its casing.
            if (s.Sender.City.ToUpper().Contains("SELECT CITY"))
            {
                replyObject.Status = Status.Not_Rated;
                _Message += "Please map City within menu option Databases>Sender" + Environment.NewLine;
                _ErrorCount++;
            }
            // CheckDimensions returns true when a dimension has a fractional part. It also
            // rewrites whole-number dimensions on the shipment in place, so this call changes the
            // shipment as well as checking it.
            if (CheckDimensions(s))
            {
                replyObject.Status = Status.Not_Rated;
                _Message += "Only whole numbers are accepted for dimensions" + Environment.NewLine;
                _ErrorCount++;
            }

            // The message is written only on failure, so a valid row keeps whatever message the
            // reply object already had.
            if (_ErrorCount > 0)
            {
                replyObject.Message = _Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true if any package or LTL line item that has a dimension string has a length,
        /// width or height that is not a whole number. Whole values are stored back as their
        /// int-cast decimal, so 12.00 becomes 12 and the scale is dropped. Items with a blank
        /// dimension string are skipped.
        /// </summary>
        private bool CheckDimensions(PriraVik.BusinessObjects.Shipping.Shipment s)
        {
            bool _Ret = false, _Success = false;
            decimal _Length = 0;
            decimal _Width = 0;
            decimal _Height = 0;
            // The LTL line items are examined only inside this block, so with no packages neither
            // list is checked and the result is false.
            if (s.Packages.Count > 0)
            {
                for (int i = 0; i < s.Packages.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(s.Packages[i].Dimensions.DimensionString))
                    {
                        //CHECK LENGTH
                        if (s.Packages[i].Dimensions.Length !=
                        Decimal.Truncate(s.Packages[i].Dimensions.Length))
                        {
                            // The flag is only ever set, never cleared, so one fractional value
                            // anywhere makes the whole shipment fail.
                            _Ret = true;
                        }
                        else
                        {
                            // The value passes through ToString and TryParse before the int cast.
                            // A whole value beyond int range, such as 3000000000, makes the cast
                            // throw OverflowException.
                            _Success = decimal.TryParse(s.Packages[i].Dimensions.Length.ToString(), out _Length);
                            s.Packages[i].Dimensions.Length = _Success ? ((decimal)((int)_Length)) : s.Packages[i].Dimensions.Length;
                        }

                        //CHECK WIDTH
                        if (s.Packages[i].Dimensions.Width !=
                        Decimal.Truncate(s.Packages[i].Dimensions.Width))
                        {
                            _Ret = true;
                        }
                        else
                        {
                            _Success = decimal.TryParse(s.Packages[i].Dimensions.Width.ToString(), out _Width);
                            s.Packages[i].Dimensions.Width = _Success ? ((decimal)((int)_Width)) : s.Packages[i].Dimensions.Width;
                        }

                        //CHECK HEIGHT
                        if (s.Packages[i].Dimensions.Height !=
                        Decimal.Truncate(s.Packages[i].Dimensions.Height))
                        {
                            _Ret = true;
                        }
                        else
                        {
                            _Success = decimal.TryParse(s.Packages[i].Dimensions.Height.ToString(), out _Height);
                            s.Packages[i].Dimensions.Height = _Success ? ((decimal)((int)_Height)) : s.Packages[i].Dimensions.Height;
                        }
                    }
                }
                // LTL line items get the same whole-number test and in-place rewrite as the
                // packages.
                if (s.LTL.LineItems.Count > 0)
                {
                    for (int i = 0; i < s.LTL.LineItems.Count; i++)
                    {
                        if (!string.IsNullOrWhiteSpace(s.LTL.LineItems[i].Dimensions.DimensionString))
                        {
                            //CHECK LENGTH
                            if (s.LTL.LineItems[i].Dimensions.Length !=
                            Decimal.Truncate(s.LTL.LineItems[i].Dimensions.Length))
                            {
                                _Ret = true;
                            }
                            else
                            {
                                _Success = decimal.TryParse(s.LTL.LineItems[i].Dimensions.Length.ToString(), out _Length);
                                s.LTL.LineItems[i].Dimensions.Length = _Success ? ((decimal)((int)_Length)) : s.LTL.LineItems[i].Dimensions.Length;
                            }
                            //CHECK WIDTH
                            if (s.LTL.LineItems[i].Dimensions.Width !=
                            Decimal.Truncate(s.LTL.LineItems[i].Dimensions.Width))
                            {
                                _Ret = true;
                            }
                            else
                            {
                                _Success = decimal.TryParse(s.LTL.LineItems[i].Dimensions.Width.ToString(), out _Width);
                                s.LTL.LineItems[i].Dimensions.Width = _Success ? ((decimal)((int)_Width)) : s.LTL.LineItems[i].Dimensions.Width;
                            }

                            //CHECK HEIGHT
                            if (s.LTL.LineItems[i].Dimensions.Height !=
                            Decimal.Truncate(s.LTL.LineItems[i].Dimensions.Height))
                            {
                                _Ret = true;
                            }
                            else
                            {
                                _Success = decimal.TryParse(s.LTL.LineItems[i].Dimensions.Height.ToString(), out _Height);
                                s.LTL.LineItems[i].Dimensions.Height = _Success ? ((decimal)((int)_Height)) : s.LTL.LineItems[i].Dimensions.Height;
                            }
                        }
                    }
                }
            }
            return _Ret;
        }

        /// <summary>
        /// Makes sure a rated row shows something. When the input has no visible charge or service
        /// flags for its batch type, a default set is switched on. The two switches run one after
        /// the other, so RateAll and the import type receive both charge and service defaults.
        /// </summary>
        private static void SetBatchDefaults(PriraVik.Rating.BusinessObjects.Models.BatchInputLite input, BatchType batchType)
        {
            switch (batchType)
            {
                case BatchType.Rate:
                case BatchType.RateAll:
                case BatchType.RateLANNEVELImport:
                    // A hub ID on the shipment turns on the SmartPostVisible flag.
                    if (!string.IsNullOrWhiteSpace(input.Shipment.SmartPost.HubID))
                    {
                        input.BatchDisplayedServiceTypes.SmartPostVisible = true;
                    }
                    // Both charges are turned on only when neither is visible. A choice the user
                    // already made is kept.
                    if (!input.BatchDisplayedCharges.ListChargeVisible && !input.BatchDisplayedCharges.NetChargeVisible)
                    {
                        input.BatchDisplayedCharges.NetChargeVisible = true;
                        input.BatchDisplayedCharges.ListChargeVisible = true;
                    }
                    break;
                // Transit time rows always end with the transit time column visible.
                case BatchType.TransitTime:
                    if (!input.BatchDisplayedCharges.TransitTimeVisible)
                    {
                        input.BatchDisplayedCharges.TransitTimeVisible = true;
                    }
                    break;
                default:
                    break;
            }

            // Second switch: the service flags. Rate, the single-service type, has no case here,
            // so its service flags are never defaulted.
            switch (batchType)
            {
                case BatchType.RateAll:
                case BatchType.RateLANNEVELImport:
                    // Checks seven service flags. SmartPostVisible is not among them, so a row
                    // with only that flag set still gets the three defaults below.
                    if (!input.BatchDisplayedServiceTypes.DomesticExpressFreightVisible && !input.BatchDisplayedServiceTypes.DomesticExpressVisible && !input.BatchDisplayedServiceTypes.GroundVisible && !input.BatchDisplayedServiceTypes.HomeDeliveryVisible && !input.BatchDisplayedServiceTypes.InternationalExpressFreightVisible && !input.BatchDisplayedServiceTypes.InternationalExpressVisible && !input.BatchDisplayedServiceTypes.LTLFreightVisible)
                    {
                        input.BatchDisplayedServiceTypes.DomesticExpressVisible = true;
                        input.BatchDisplayedServiceTypes.GroundVisible = true;
                        input.BatchDisplayedServiceTypes.HomeDeliveryVisible = true;
                    }
                    break;
                case BatchType.RateALLSmallPkgLTL:
                    // For the package-plus-LTL type, four flags are checked, and all four are
                    // switched on when none is set.
                    if (!input.BatchDisplayedServiceTypes.LTLFreightVisible && !input.BatchDisplayedServiceTypes.GroundVisible && !input.BatchDisplayedServiceTypes.HomeDeliveryVisible && !input.BatchDisplayedServiceTypes.DomesticExpressFreightVisible)
                    {
                        input.BatchDisplayedServiceTypes.LTLFreightVisible = true;
                        input.BatchDisplayedServiceTypes.GroundVisible = true;
                        input.BatchDisplayedServiceTypes.HomeDeliveryVisible = true;
                        input.BatchDisplayedServiceTypes.DomesticExpressFreightVisible = true;

                    }
                    // This type has no case in the first switch, so only the net charge is
                    // defaulted here, not the list charge.
                    if (!input.BatchDisplayedCharges.ListChargeVisible && !input.BatchDisplayedCharges.NetChargeVisible)
                    {
                        input.BatchDisplayedCharges.NetChargeVisible = true;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Collects replies for transit-time display. It makes one RateAll call on the row,
        /// optionally a second after changing the first package's weight, and optionally a third
        /// after adding a fixed LTL line item, all on the same shipment. It does not call
        /// BatchModifyReplies, so no handling charge or duty changes apply, and it returns the
        /// whole BatchInputLite as InputObject.
        /// </summary>
        private IntegrationBatchReply BatchTransitTimes(BatchInformation information, IRate rateService, ICurrentSender sender, IntegrationBatchReply batchReply)
        {
            PriraVik.Rating.BusinessObjects.Models.BatchInputLite _Input = (PriraVik.Rating.BusinessObjects.Models.BatchInputLite)information.InputObject;
            _Input.Shipment = PopulateShipmentLite(_Input.Shipment, sender);
            _Input.BatchUniqueIDType = PriraVik.Rating.BusinessObjects.Enums.BatchUniqueIDType.UniqueServiceIDTransitTime;
            _Input.Shipment.UniqueBatchID = information.UniqueJobID;
            batchReply.BatchJobID = information.BatchID;

            PriraVik.Desktop.Rating.Batches.BatchReply _ReplyObject = new BatchReply();
            _ReplyObject.InputObject = information.InputObject;
            if (information.RowIndex.HasValue)
            {
                _ReplyObject.RowIndex = information.RowIndex.Value;
            }
            _ReplyObject.Reply = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();

            PriraVik.BusinessObjects.Shipping.Shipment s = _Converter.ConvertShipmentLiteToShipment(_Input.Shipment, IsFSMSRateEngine);
            List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _Replies = new List<PriraVik.BusinessObjects.Shipping.ShipmentReply>();

            _ReplyObject.Status = Status.Rated;
            _ReplyObject.BatchType = BatchType.TransitTime;
            if (ValidateBatchRowObject(s, ref _ReplyObject))
            {
                _Replies.AddRange(rateService.RateAll(s));

                if (_Input.TimeInTransit.IncludeExpressFreight)
                {
                    // Overwrites the first package's weight on the shared shipment, so the later
                    // LTL call and the Shipment stored on the reply carry this weight too.
                    // PopulateShipmentLite always leaves at least one package on the lite input.
                    s.Packages[0].Weight = 300;
                    List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _FreightReply = rateService.RateAll(s);
                    _Replies.AddRange(_FreightReply);
                }
                if (_Input.TimeInTransit.IncludeLTLFreight)
                {
                    // The billing address is filled directly from the current sender's own fields
                    // for this extra call.
                    s.LTL.BillingAddress.AccountNumber = sender.CurrentSender.LTLAccountNumber;
                    s.LTL.BillingAddress.CompanyName = sender.CurrentSender.Company;
                    s.LTL.BillingAddress.Address1 = sender.CurrentSender.Address1;
                    s.LTL.BillingAddress.City = sender.CurrentSender.City;
                    s.LTL.BillingAddress.State = sender.CurrentSender.State;
                    s.LTL.BillingAddress.Zip = sender.CurrentSender.PostalCode;
                    s.LTL.BillingAddress.Country = sender.CurrentSender.Country;

                    s.LTL.PayorRoleType = FreightPayorRoleType.Shipper;
                    s.LTL.ShipmentTerms = PaymentTypesLTL.CollectAccount;
                    // A one-line LTL item with constant values is appended to whatever line items
                    // the converted shipment already has.
                    PriraVik.BusinessObjects.Shipping.LTLLineItem _LTLLineItem = new PriraVik.BusinessObjects.Shipping.LTLLineItem();
                    _LTLLineItem.Packaging = PriraVik.BusinessObjects.Shipping.LTLPackaging.PAL;
                    _LTLLineItem.NMFCClass = PriraVik.BusinessObjects.Shipping.LTLNMFCClassType.CLASS_050;
                    _LTLLineItem.Weight = 250;
                    _LTLLineItem.WeightType = PriraVik.BusinessObjects.Shipping.WeightType.KGS;
                    s.LTL.LineItems.Add(_LTLLineItem);
                    List<PriraVik.BusinessObjects.Shipping.ShipmentReply> _FreightReply = rateService.RateAll(s);
                    _Replies.AddRange(_FreightReply);
                }

                // Replies are assigned here, replacing the list created above. On failed
                // validation the empty list stays and Shipment is left unset.
                _ReplyObject.Reply = _Replies;
                _ReplyObject.Shipment = s;
                SetBatchDefaults(_Input, _ReplyObject.BatchType);
            }

            //Check over all status amongst the reply batch
            if (_ReplyObject.Status != Status.Not_Rated)
            {
                // Recomputed only when validation passed: Error if any reply carries Error,
                // otherwise Rated. Not_Rated from validation is kept.
                _ReplyObject.Status = Status.Rated;
                foreach (PriraVik.BusinessObjects.Shipping.ShipmentReply reply in _ReplyObject.Reply)
                {
                    if (reply.Error)
                    {
                        _ReplyObject.Status = Status.Error;
                    }
                }
            }

            // The whole BatchInputLite is returned here, while BatchModifyReplies returns only
            // input.Shipment.
            batchReply.InputObject = _Input;
            // The row message is taken from the first reply only. With no replies, the message
            // stays as it was.
            if(_ReplyObject.Reply!=null && _ReplyObject.Reply.Count>0)
            { batchReply.Message = _ReplyObject.Reply[0].messages; }
            batchReply.OutputObjects.Add(_ReplyObject);
            if (information.RowIndex.HasValue)
            {
                batchReply.RowIndex = information.RowIndex.Value;
            }
            return batchReply;
        }

        /// <summary>
        /// Shared final step for four routines. It adjusts handling charges, sets the row status,
        /// folds handling totals into customer charges, clears duties and taxes, then attaches
        /// everything to batchReply. replies is passed by ref because the handling charge handler
        /// takes it by ref.
        /// </summary>
        private IntegrationBatchReply BatchModifyReplies(BatchInformation information, IntegrationBatchReply batchReply, PriraVik.Rating.BusinessObjects.Models.BatchInputLite input, BatchReply replyObject, 
            PriraVik.BusinessObjects.Shipping.Shipment s, ref List<PriraVik.BusinessObjects.Shipping.ShipmentReply> replies)
        {
            // With this engine, the handling totals from the rating service are zeroed before the
            // optional handler below runs. These charge objects are dereferenced without null
            // checks.
            if (IsFSMSRateEngine)
            {
                foreach (PriraVik.BusinessObjects.Shipping.ShipmentReply reply in replies)
                {
                    reply.Charges.NetCharge.TotalCustomerHandlingCharge = 0;
                    reply.Charges.ListCharge.TotalCustomerHandlingCharge = 0;
                    reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = 0;
                    reply.Charges.OneRateCharge.TotalCustomerHandlingCharge = 0;
                }
            }
            if (input.CalculateHandlingCharge)
            {
                bool IsFlatHandlingCharge = false;
                // Flat means either handling charge is positive with a type other than Percentage.
                // For example, amount1 5 of a fixed type with amount2 10 of Percentage counts as
                // flat. The && operators bind tighter than ||, which gives that grouping.
                if (input.Shipment.HandlingCharge.HandlingChargeAmount1 > 0 && input.Shipment.HandlingCharge.HandlingChargeType1 != PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Percentage ||
                    input.Shipment.HandlingCharge.HandlingChargeAmount2 > 0 && input.Shipment.HandlingCharge.HandlingChargeType2 != PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Percentage)
                {
                    IsFlatHandlingCharge = true;
                }
                PriraVik.Desktop.Rating.Utilities.HandlingChargeHandler _HandlingCharge = new Utilities.HandlingChargeHandler();
                // The handler gets the shipment and the profile items from ProcessItem, which may
                // be empty or left over from an earlier call.
                _HandlingCharge.InitializeHandler(input.Shipment, this._RatingProfileItems);
                _HandlingCharge.CalculateHandlingCharge(ref replies, IsFlatHandlingCharge);
            }

            //Check over all status amongst the reply batch
            if (replyObject.Status != Status.Not_Rated)
            {
                // Recomputed only when validation passed: Error if any reply carries Error,
                // otherwise Rated. Only replies without errors get the charge changes below.
                replyObject.Status = Status.Rated;
                foreach (PriraVik.BusinessObjects.Shipping.ShipmentReply reply in replies)
                {
                    if (reply.Error)
                    {
                        replyObject.Status = Status.Error;
                    }
                    else
                    {
                       

                        // Each charge set's total customer handling charge is added to its
                        // CustomerHandlingCharge when the set exists, its net charge is not
                        // negative and the total is positive. For example, 2 plus a total of 3
                        // gives 5. The same rule repeats for list, multi-weight and one-rate
                        // charges.
                        if (reply.Charges.NetCharge != null && reply.Charges.NetCharge.NetCharge >= 0 && reply.Charges.NetCharge.TotalCustomerHandlingCharge > 0)
                        {
                            reply.Charges.NetCharge.CustomerHandlingCharge += reply.Charges.NetCharge.TotalCustomerHandlingCharge;
                        }

                        if (reply.Charges.ListCharge != null && reply.Charges.ListCharge.NetCharge >= 0 && reply.Charges.ListCharge.TotalCustomerHandlingCharge > 0)
                        {
                            reply.Charges.ListCharge.CustomerHandlingCharge += reply.Charges.ListCharge.TotalCustomerHandlingCharge;
                        }

                        if (reply.Charges.MultiWeightCharge != null && reply.Charges.MultiWeightCharge.NetCharge >= 0 && reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge > 0)
                        {
                            reply.Charges.MultiWeightCharge.CustomerHandlingCharge += reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge;
                        }

                        if (reply.Charges.OneRateCharge != null && reply.Charges.OneRateCharge.NetCharge >= 0 && reply.Charges.OneRateCharge.TotalCustomerHandlingCharge > 0)
                        {
                            reply.Charges.OneRateCharge.CustomerHandlingCharge += reply.Charges.OneRateCharge.TotalCustomerHandlingCharge;
                        }

                        // A DutiesAndTaxes object with any positive decimal property is replaced
                        // by a new empty one. If either the list or the net set was cleared, a
                        // single notice is added to the reply's messages.
                        object listCharge = reply.Charges.ListCharge != null ? reply.Charges.ListCharge.DutiesAndTaxes : null;
                        bool fromListCharge = listCharge != null && IsGreaterThanZero(listCharge);
                        if (fromListCharge)
                        {
                            reply.Charges.ListCharge.DutiesAndTaxes = new DutiesAndTaxes();
                        }
                        object netCharge = reply.Charges.NetCharge != null ? reply.Charges.NetCharge.DutiesAndTaxes : null;
                        bool fromNetCharge = netCharge != null && IsGreaterThanZero(netCharge);
                        if (fromNetCharge)
                        {
                            reply.Charges.NetCharge.DutiesAndTaxes = new DutiesAndTaxes();
                        }
                        if (fromListCharge || fromNetCharge)
                        {
                            reply.Messages.Add(new PriraVik.BusinessObjects.Shipping.Message { Text = "Duties and Taxes are not supported in Batch" });
                        }
                    }
                }
            }
            // Appended to the list that each routine created empty, so this holds exactly the
            // replies passed in.
            replyObject.Reply.AddRange(replies);
            replyObject.Shipment = s;
            // InputObject becomes the populated lite shipment, not the BatchInputLite that the row
            // arrived as.
            batchReply.InputObject = input.Shipment;
            // The row message is taken from the first reply only. With no replies, it stays as it
            // was.
            if (replyObject.Reply != null && replyObject.Reply.Count > 0)
            { batchReply.Message = replyObject.Reply[0].messages; }
            batchReply.OutputObjects.Add(replyObject);
            if (information.RowIndex.HasValue)
            {
                batchReply.RowIndex = information.RowIndex.Value;
            }
            return batchReply;
        }

        /// <summary>
        /// Uses reflection over the object's public properties and returns true at the first
        /// property typed exactly decimal whose value is above zero. Properties of type decimal? or
        /// other numeric types are ignored, so a decimal? holding 5 does not count.
        /// </summary>
        private bool IsGreaterThanZero(object dtList)
        {
            foreach (PropertyInfo item in dtList.GetType().GetProperties())
            {
                if (item.PropertyType == typeof(decimal) && (decimal)item.GetValue(dtList) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds an LTL billing address from the given sender, or from the container's current
        /// sender when none is passed. With no additional accounts, the sender's own fields are
        /// copied. Otherwise, company, address, city, state and zip each come from the first
        /// account's billing address when it is non-empty, else from its shipping address, trimmed,
        /// with state upper-cased.
        /// </summary>
        private LTLBillingAddressLite LTLBillingAddress(Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Services.ICurrentSender senderz = null)
        {
            PriraVik.BusinessObjects.Sender s = null;
            if (senderz != null)
            {
                s = senderz.CurrentSender;
            }
            else
            {
                s = _Container.Resolve<PriraVik.Client.Infrastructure.Services.ICurrentSender>().CurrentSender;
            }
            PriraVik.Rating.BusinessObjects.Models.LTLBillingAddressLite LTLBillingAddress = new PriraVik.Rating.BusinessObjects.Models.LTLBillingAddressLite();
            if (s.AdditionalAccounts == null || s.AdditionalAccounts.Count < 1)
            {
                LTLBillingAddress.AccountNumber = s.LTLAccountNumber;
                LTLBillingAddress.CompanyName = s.Company;
                LTLBillingAddress.Address1 = s.Address1;
                LTLBillingAddress.City = s.City;
                LTLBillingAddress.State = s.State;
                LTLBillingAddress.Zip = s.PostalCode;
                LTLBillingAddress.Country = s.Country;
            }
            else
            {

                // Only the first additional account is consulted.
                AdditionalAccount additionalAccount = s.AdditionalAccounts[0];

                // The account number is copied as it is, even when empty. No fallback applies to
                // it.
                LTLBillingAddress.AccountNumber = additionalAccount.AccountNumber;
                //Priority billing value first
                if (additionalAccount.BillingAddress != null && !string.IsNullOrEmpty(additionalAccount.BillingAddress.Company))
                {
                    LTLBillingAddress.CompanyName = additionalAccount.BillingAddress.Company.Trim();
                }
                else if (additionalAccount.ShippingAddress != null && !string.IsNullOrEmpty(additionalAccount.ShippingAddress.Company))
                {
                    LTLBillingAddress.CompanyName = additionalAccount.ShippingAddress.Company.Trim();
                }

                //Priority billing value first
                if (additionalAccount.BillingAddress != null && !string.IsNullOrEmpty(additionalAccount.BillingAddress.Address1))
                {
                    LTLBillingAddress.Address1 = additionalAccount.BillingAddress.Address1.Trim();
                }
                else if (additionalAccount.ShippingAddress != null && !string.IsNullOrEmpty(additionalAccount.ShippingAddress.Address1))
                {
                    LTLBillingAddress.Address1 = additionalAccount.ShippingAddress.Address1.Trim();
                }

                //Priority billing value first
                if (additionalAccount.BillingAddress != null && !string.IsNullOrEmpty(additionalAccount.BillingAddress.City))
                {
                    LTLBillingAddress.City = additionalAccount.BillingAddress.City.Trim();
                }
                else if (additionalAccount.ShippingAddress != null && !string.IsNullOrEmpty(additionalAccount.ShippingAddress.City))
                {
                    LTLBillingAddress.City = additionalAccount.ShippingAddress.City.Trim();
                }

                //Priority billing value first
                if (additionalAccount.BillingAddress != null && !string.IsNullOrEmpty(additionalAccount.BillingAddress.State))
                {
                    LTLBillingAddress.State = additionalAccount.BillingAddress.State.Trim().ToUpper();
                }
                else if (additionalAccount.ShippingAddress != null && !string.IsNullOrEmpty(additionalAccount.ShippingAddress.State))
                {
                    LTLBillingAddress.State = additionalAccount.ShippingAddress.State.Trim().ToUpper();
                }

                //Priority billing value first
                if (additionalAccount.BillingAddress != null && !string.IsNullOrEmpty(additionalAccount.BillingAddress.PostalCode))
                {
                    LTLBillingAddress.Zip = additionalAccount.BillingAddress.PostalCode.Trim();
                }
                else if (additionalAccount.ShippingAddress != null && !string.IsNullOrEmpty(additionalAccount.ShippingAddress.PostalCode))
                {
                    LTLBillingAddress.Zip = additionalAccount.ShippingAddress.PostalCode.Trim();
                }

                //Priority billing value first
                if (additionalAccount.BillingAddress != null && !string.IsNullOrEmpty(additionalAccount.BillingAddress.PostalCode))
                {
                    LTLBillingAddress.Country = additionalAccount.BillingAddress.Country.Trim().ToUpper();
                }
                else if (additionalAccount.ShippingAddress != null && !string.IsNullOrEmpty(additionalAccount.ShippingAddress.PostalCode))
                {
                    LTLBillingAddress.Country = additionalAccount.ShippingAddress.Country.Trim().ToUpper();
                }
            }
            return LTLBillingAddress;
        }

        /// <summary>
        /// Fills gaps in the row's lite shipment before conversion. It sets the package type,
        /// builds packages from totals or LTL items, sets LTL billing and payment defaults and
        /// expands LTL line items. It then sets the recipient city and state from a postal lookup
        /// and fills the sender address from the current sender. It changes and returns the same
        /// input object.
        /// </summary>
        private PriraVik.Rating.BusinessObjects.Models.ShipmentLite PopulateShipmentLite(PriraVik.Rating.BusinessObjects.Models.ShipmentLite input,PriraVik.Client.Infrastructure.Services.ICurrentSender sender)
        {
            // NotSelected is turned into YourPackaging, so rows without a mapped package type
            // still get one.
            if (input.PackageType == PackageTypes.NotSelected)
            {
                input.PackageType = PackageTypes.YourPackaging;
            }

            // Totals take priority over per-package data, and the total weight and declared value
            // are split evenly. For example, 3 packages totaling 30 give an entry with
            // NumberOfPackages 3 and Weight 10, and a declared value of 300 becomes 100 per
            // package.
            if (input.TotalPackages > 0 && input.TotalWeight > 0)
            {
                // If the first package already has dimensions, it is reused so those dimensions
                // survive. Otherwise a new package is appended, and any existing packages without
                // dimensions stay in the list.
                if (input.Packages.Count > 0 && !string.IsNullOrWhiteSpace(input.Packages[0].Dimensions.DimensionString))
                {
                    input.Packages[0].NumberOfPackages = input.TotalPackages;
                    input.Packages[0].Weight = input.TotalWeight / input.TotalPackages;
                    input.Packages[0].WeightType = input.WeightType;
                    input.Packages[0].SpecialServices.DeclaredValueAmount = input.TotalDeclaredValueAmount / input.TotalPackages;

                }
                else
                {
                    PriraVik.Rating.BusinessObjects.Models.PackageLite _Package = new PriraVik.Rating.BusinessObjects.Models.PackageLite()
                    {
                        NumberOfPackages = input.TotalPackages,
                        Weight = input.TotalWeight / input.TotalPackages,
                        WeightType = input.WeightType,
                        SpecialServices =
                        {
                            DeclaredValueAmount=input.TotalDeclaredValueAmount/ input.TotalPackages
                        }
                    };

                    input.Packages.Add(_Package);
                }
            }

            // Guarantees at least one package. It is copied from the first LTL line item's count
            // and weight, or is a one-package, weight-1 placeholder.
            if (input.Packages.Count == 0)
            {
                if (input.LTLFreight.LTLLineItems.Count > 0)
                {
                    PriraVik.Rating.BusinessObjects.Models.PackageLite _Package = new PriraVik.Rating.BusinessObjects.Models.PackageLite()
                   {
                        NumberOfPackages = input.LTLFreight.LTLLineItems[0].NumberOfPackages,
                        Weight = input.LTLFreight.LTLLineItems[0].Weight,
                    };
                    input.Packages.Add(_Package);
                }
                else
                {
                    PriraVik.Rating.BusinessObjects.Models.PackageLite _Package = new PriraVik.Rating.BusinessObjects.Models.PackageLite()
                    {
                        NumberOfPackages =1,
                        Weight = 1,
                    };
                    input.Packages.Add(_Package);
                }
            }

            if (input.Packages.Count > 0 && input.LTLFreight.LTLLineItems.Count > 0)
            {
                // LTL line item i is matched to package i, and line items beyond the last
                // package are left unmatched. A package whose dimensions read
                // 0x0x0 takes the line item's dimensions.
                for (int i = 0; i < input.LTLFreight.LTLLineItems.Count && i < input.Packages.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(input.LTLFreight.LTLLineItems[i].Dimensions.DimensionString))
                    {
                        if (input.Packages[i].Dimensions.DimensionString.Contains("0x0x0") && !string.IsNullOrWhiteSpace(input.LTLFreight.LTLLineItems[i].Dimensions.DimensionString)) { input.Packages[i].Dimensions = input.LTLFreight.LTLLineItems[i].Dimensions; }
                        // A positive count on the line item overrides the matched package's count.
                        if (input.LTLFreight.LTLLineItems[i].NumberOfPackages != 0 && input.LTLFreight.LTLLineItems[i].NumberOfPackages > 0) { input.Packages[i].NumberOfPackages = input.LTLFreight.LTLLineItems[i].NumberOfPackages; }
                    }
                }
            }

            // LTL defaults apply only when the row has line items. The billing address is mapped
            // from the sender, and unset payment and payor fields become CollectAccount and
            // Shipper.
            if (input.LTLFreight.LTLLineItems.Count > 0)
            {
                input.LTLFreight.BillingAddress = PriraVik.Desktop.Rating.Models.MapLTLBillingAddress.LTLBillingAddress(sender);
                if (input.LTLFreight.LTLPaymentType == PriraVik.BusinessObjects.Shipping.PaymentTypesLTL.NONE)
                {
                    input.LTLFreight.LTLPaymentType = PriraVik.BusinessObjects.Shipping.PaymentTypesLTL.CollectAccount;
                }
                if (input.LTLFreight.LTLFreightPayorRoleType == PriraVik.BusinessObjects.Shipping.FreightPayorRoleType.NONE)
                {
                    input.LTLFreight.LTLFreightPayorRoleType = PriraVik.BusinessObjects.Shipping.FreightPayorRoleType.Shipper;
                }
                // A single line item with NumberOfPackages n is expanded into n line items by
                // appending n-1 copies; for example, 4 gives three copies. With two or more line
                // items, nothing is expanded.
                if (input.LTLFreight.LTLLineItems.Count > 0 && input.LTLFreight.LTLLineItems[0].NumberOfPackages > 1 && input.LTLFreight.LTLLineItems.Count == 1)
                {
                    for (int i = 1; i < input.LTLFreight.LTLLineItems[0].NumberOfPackages; i++)
                    {
                        input.LTLFreight.LTLLineItems.Add(AddLTLLineItems(input.LTLFreight.LTLLineItems));
                    }
                }
            }

            // The recipient's city and state are overwritten from the first lookup match, even if
            // the row supplied its own. With no match they stay as given.
            PriraVik.BusinessObjects.City _City = LookupCityState(input.Recipient.Country, input.Recipient.Zip);
            if (_City != null)
            {
                input.Recipient.LTLCityState = _City.CityName + ", " + _City.StateCode;
                input.Recipient.City = _City.CityName;
                input.Recipient.State = _City.StateCode;
            }

            // For US, CA and MX senders with LTL items, sender gaps are filled from the first
            // additional account. Its shipping address is preferred when it has a postal code,
            // otherwise its billing address. With no additional accounts, this branch leaves the
            // sender as given.
            if ((sender.CurrentSender.Country == "US" || sender.CurrentSender.Country == "CA" || sender.CurrentSender.Country == "MX") && input.LTLFreight.LTLLineItems.Count > 0)
            {
                if (sender.CurrentSender.AdditionalAccounts != null && sender.CurrentSender.AdditionalAccounts.Count > 0)
                {
                    if (!string.IsNullOrEmpty(sender.CurrentSender.AdditionalAccounts[0].AccountNumber))
                    {
                        // The account number goes to the alternate billing address, not the
                        // billing address set above.
                        input.LTLFreight.AlternateBillingAddress.AccountNumber = sender.CurrentSender.AdditionalAccounts[0].AccountNumber.Trim();
                    }

                    if (sender.CurrentSender.AdditionalAccounts[0].ShippingAddress != null && !string.IsNullOrEmpty(sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode))
                    {
                        if (String.IsNullOrWhiteSpace(input.Sender.Country))
                        {
                            input.Sender.Country = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.Country;
                        }
                        // A blank zip takes zip, city and state from the account together. A zip
                        // with a blank city instead looks the city up by postal code.
                        if (String.IsNullOrWhiteSpace(input.Sender.Zip))
                        {
                            input.Sender.Zip = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode;
                            input.Sender.City = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.City;
                            input.Sender.State = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.State;
                        }
                        else if (String.IsNullOrWhiteSpace(input.Sender.City))
                        {
                            _City = LookupCityState(input.Sender.Country, input.Sender.Zip);
                            if (_City != null)
                            {
                                input.Sender.LTLCityState = _City.CityName + ", " + _City.StateCode;
                                input.Sender.City = _City.CityName;
                                input.Sender.State = _City.StateCode;
                            }
                        }
                    }
                    else if (sender.CurrentSender.AdditionalAccounts[0].BillingAddress != null && !string.IsNullOrEmpty(sender.CurrentSender.AdditionalAccounts[0].BillingAddress.PostalCode))
                    {

                        if (String.IsNullOrWhiteSpace(input.Sender.Country))
                        {
                            input.Sender.Country = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.Country;
                        }
                        if (String.IsNullOrWhiteSpace(input.Sender.Zip))
                        {
                            input.Sender.Zip = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.PostalCode;
                            input.Sender.City = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.City;
                            input.Sender.State = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.State;
                        }
                        else if (String.IsNullOrWhiteSpace(input.Sender.City))
                        {
                            _City = LookupCityState(input.Sender.Country, input.Sender.Zip);
                            if (_City != null)
                            {
                                input.Sender.LTLCityState = _City.CityName + ", " + _City.StateCode;
                                input.Sender.City = _City.CityName;
                                input.Sender.State = _City.StateCode;
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside that branch, the current sender's own country, zip, city and state fill
                // only the fields that are blank on the row.
                if (input.Sender.Country == null || input.Sender.Country.Trim() == "")
                {
                    input.Sender.Country = sender.CurrentSender.Country;
                }
                if (input.Sender.Zip == null || input.Sender.Zip.Trim() == "")
                {
                    input.Sender.Zip = sender.CurrentSender.PostalCode;
                    // The city is taken from the sender only when the zip was also blank, so a row
                    // with a zip and no city keeps a blank city.
                    if (input.Sender.City == null || input.Sender.City.Trim() == "") { input.Sender.City = sender.CurrentSender.City; }
                }
                // The state is filled only for the IsFSMSRateEngine engine or for rows with LTL
                // line items.
                if (IsFSMSRateEngine || input.LTLFreight.LTLLineItems.Count > 0)
                {
                    if (input.Sender.State == null || input.Sender.State.Trim() == "") { input.Sender.State = sender.CurrentSender.State; }
                }
            }
            return input;
        }

        /// <summary>
        /// Builds a copy of the first line item: packaging, class, weight, weight type and
        /// Dimensions. A handling-unit count of 0 on the first item is set to 1 before it is
        /// copied, so this changes the source item as well.
        /// </summary>
        private LTLLineItem AddLTLLineItems(List<LTLLineItem> lTLLineItems)
        {
            LTLLineItem _LLineItem = new LTLLineItem()
            {
                Packaging = lTLLineItems[0].Packaging,
                NMFCClass = lTLLineItems[0].NMFCClass,
                Weight = lTLLineItems[0].Weight,
                WeightType = lTLLineItems[0].WeightType,
                Dimensions = lTLLineItems[0].Dimensions
            };
            if (lTLLineItems[0].NumberOfHandlingUnits == 0) { lTLLineItems[0].NumberOfHandlingUnits = 1; }
            _LLineItem.NumberOfHandlingUnits = lTLLineItems[0].NumberOfHandlingUnits;

            return _LLineItem;
        }

        /// <summary>
        /// Returns the first city the city service finds for the country and postal code. It
        /// returns null when the service resolves to null, nothing matches, or the search throws.
        /// </summary>
        private PriraVik.BusinessObjects.City LookupCityState(string countryCode, string postalCode)
        {
            PriraVik.BusinessObjects.City currentCity = null;

            _CityService = _Container.Resolve<ICityService>();
            if (_CityService != null)
            {
                CitySearchCriteria criteria = new CitySearchCriteria();
                List<PriraVik.BusinessObjects.City> listOfCities;

                // US codes longer than five characters are cut to their first five after trimming;
                // for example, 12345-6789 searches for 12345. Other countries search with the code
                // as given.
                if (countryCode == "US" && !string.IsNullOrEmpty(postalCode) && postalCode.Length > 5)
                {

                    //Perform a search by using only the first 5 digit of the ZIP code.
                    string _Sanitized = postalCode.Trim();
                    criteria.PostalCode = _Sanitized.Substring(0, 5);
                }
                else
                {
                    criteria.PostalCode = postalCode;
                }

                criteria.CountryCode = countryCode;

                listOfCities = new List<PriraVik.BusinessObjects.City>();

                // A failing search is logged and leaves the empty list, so the method returns null
                // instead of throwing.
                try
                { listOfCities = _CityService.Get(criteria); }
                catch (Exception ex)
                { _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Information); }

                if (listOfCities.Count > 0)
                {
                    currentCity = listOfCities[0];
                }
            }

            return currentCity;
        }
    }
}
