using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.BusinessObjects.Pickup.Events;
using PriraVik.BusinessObjects.Pickup.Integration;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Pickups.Models;
using PickupModel = PriraVik.BusinessObjects.Pickup.Models.Pickup;
using IntegrationReply = PriraVik.BusinessObjects.Pickup.Models.IntegrationReply;

namespace PriraVik.Desktop.Pickups.Services
{
    /// <summary>
    /// The "Pickups Import Batch" provider: each imported row is a Pickup; it is sent as a create
    /// pickup request through IPickup; a booked one is stored as a pickup, and the reply is handed
    /// to the database provider with SaveBatchPickupEvent. The Link integration's BeforeBatch hook can stop a row; AfterBatch
    /// gets its result.
    /// </summary>
    public class PickupsBatchProvider : IIntegrationBatchable
    {
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            IntegrationBatchReply reply = new IntegrationBatchReply();
            if (information == null)
            {
                reply.Message = "Batch information not supplied.";
                reply.Error = true;
                return reply;
            }

            reply.BatchJobID = information.BatchID;
            reply.RowIndex = information.RowIndex ?? -1;
            reply.InputObject = information.InputObject;

            PickupModel pickup = information.InputObject as PickupModel;
            if (pickup == null)
            {
                reply.Message = "The batch row is not a pickup.";
                reply.Error = true;
                return reply;
            }

            IWizard wizard = ResolveWizard(information.Container);
            bool proceed = true;
            wizard?.BeforeBatch(ref pickup, ref proceed);
            if (!proceed)
            {
                reply.Message = "Batch pickup was canceled by integration.";
                reply.Error = true;
                return reply;
            }

            CreatePickupReply pickupReply;
            try
            {
                IPickup engine = ResolvePickupEngine(information.Container);
                WSSettings settings = information.WebServiceSettings ?? WebServiceSettings.GetSettings(information.Container);
                pickupReply = engine.CreatePickup(ToCreatePickupRequest(pickup), information.Container, information.Logger, information.EventAggregator, settings, information.UniqueJobID);
            }
            catch (Exception ex)
            {
                pickupReply = new CreatePickupReply { Error = true, Message = ex.Message };
            }

            if (!pickupReply.Error)
            {
                pickup.SetConfirmationCode(pickupReply.PickupConfirmationNumber);
                pickup.SetLocation(pickupReply.Location);
                SavePickup(information.Container, pickup);
            }

            reply.Error = pickupReply.Error;
            reply.Message = ReplyMessage(pickupReply);
            wizard?.AfterBatch(pickup, ToIntegrationReply(pickupReply, reply.Message));
            reply.OutputObjects = new List<object>
            {
                new PickupComplete { Pickup = pickup, ConfirmationCode = pickupReply.PickupConfirmationNumber, Location = pickupReply.Location, Error = pickupReply.Error, Message = reply.Message }
            };

            information.EventAggregator?.GetEvent<SaveBatchPickupEvent>().Publish(new SaveBatchPickupPayload
            {
                Reply = pickupReply,
                Pickup = pickup,
                RowIndex = information.RowIndex,
                BatchJobID = information.BatchID,
                BatchTypeID = information.UniqueJobID
            });
            return reply;
        }

        /// <summary>
        /// Stores a booked pickup under the user and the current sender's account.
        /// </summary>
        public static void SavePickup(IUnityContainer container, PickupModel pickup)
        {
            pickup.User = container.Resolve<IUser>().UserName;
            WebServicesAccount acct = WebServices.GetAccount(container, container.Resolve<ICurrentSender>().CurrentSender.AccountNumber);
            pickup.AccountNumber = acct.AccountNumber;
            pickup.MeterNumber = acct.Meter;
            container.Resolve<IPickupProvider>().Insert(pickup, null, null);
        }

        /// <summary>
        /// The reply's message, followed by those of its notifications.
        /// </summary>
        public static string ReplyMessage(CreatePickupReply reply)
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(reply.Message))
            {
                parts.Add(reply.Message);
            }
            if (reply.Notifications != null)
            {
                parts.AddRange(reply.Notifications.Where(n => !string.IsNullOrEmpty(n.Message)).Select(n => n.Message));
            }
            return string.Join(Environment.NewLine, parts);
        }

        /// <summary>
        /// The pickup hooks of the Link integration, which 011's module registers as IWizard; null
        /// when that module is not loaded.
        /// </summary>
        public static IWizard ResolveWizard(IUnityContainer container)
        {
            return container.IsRegistered<IWizard>() ? container.Resolve<IWizard>() : null;
        }

        /// <summary>
        /// What an After hook is told of a create pickup reply.
        /// </summary>
        public static IntegrationReply ToIntegrationReply(CreatePickupReply reply, string message)
        {
            return new IntegrationReply { Error = reply.Error, Message = message, Results = reply };
        }

        /// <summary>
        /// IPickup is a transaction provider (038), reached through the transaction store.
        /// </summary>
        public static IPickup ResolvePickupEngine(IUnityContainer container)
        {
            var store = container.Resolve<ITransactionStore>();
            if (store == null)
            {
                throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");
            }
            var engine = (IPickup)store.ResolveTransacationProvider(typeof(IPickup));
            if (engine == null)
            {
                throw new Exception("The pickup  service is missing, please verify the module is in the framework.");
            }
            return engine;
        }

        /// <summary>
        /// The create pickup request for a pickup, the reverse of the mapping that
        /// CreateLTLPickupFromShipping stores.
        /// </summary>
        public static CreatePickupRequest ToCreatePickupRequest(PickupModel pickup)
        {
            var request = new CreatePickupRequest();
            request.OriginDetail = new PickupOriginDetail();
            request.OriginDetail.PickupLocation = new ContactAndAddress();
            request.OriginDetail.PickupLocation.Contact = new Contact
            {
                PersonName = pickup.ContactName,
                CompanyName = pickup.CompanyName,
                PhoneNumber = pickup.PhoneNumber
            };
            request.OriginDetail.PickupLocation.Address = new Address
            {
                StreetLines = string.IsNullOrEmpty(pickup.Street2) ? new[] { pickup.Street1 } : new[] { pickup.Street1, pickup.Street2 },
                City = pickup.City,
                StateOrProvinceCode = pickup.State,
                PostalCode = pickup.PostalCode,
                CountryCode = pickup.CountryCode
            };
            request.OriginDetail.PackageLocation = pickup.PackageLocation;
            request.OriginDetail.PackageLocationSpecified = true;
            request.OriginDetail.BuildingPart = pickup.BuildingPart;
            request.OriginDetail.BuildingPartSpecified = true;
            request.OriginDetail.BuildingPartDescription = pickup.BuildingPartDescription;
            request.OriginDetail.ReadyTimestamp = pickup.ReadyTimestamp;
            request.OriginDetail.ReadyTimestampSpecified = true;
            request.OriginDetail.CompanyCloseTime = pickup.CompanyCloseTime;
            request.OriginDetail.CompanyCloseTimeSpecified = true;
            request.PackageCount = pickup.PackageCount;
            request.TotalWeight = pickup.TotalWeight;
            request.CarrierCode = pickup.CarrierCode;
            request.CarrierCodeSpecified = true;
            request.Remarks = pickup.Remarks;
            return request;
        }
    }
}
