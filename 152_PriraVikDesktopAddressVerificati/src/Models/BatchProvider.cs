using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Unity;

namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// Checks one imported row (a BatchAddressItem) through the address checker (ICheckAddress)
    /// and returns its AddressVerificationReply as the row's output.
    /// </summary>
    public class BatchProvider : IIntegrationBatchable
    {
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            IntegrationBatchReply result = new IntegrationBatchReply();
            result.BatchJobID = information.BatchID;
            result.InputObject = information.InputObject;
            if (information.RowIndex.HasValue) result.RowIndex = information.RowIndex.Value;
            result.OutputObjects = new List<object>();
            result.Message = "";

            BatchAddressItem item = information.InputObject as BatchAddressItem;
            if (item == null)
            {
                result.Error = true;
                result.Message = "The batch row is not an address.";
                return result;
            }

            try
            {
                ITransactionStore store = information.Container.Resolve<ITransactionStore>();
                ICheckAddress checker = store == null ? null : (ICheckAddress)store.ResolveTransacationProvider(typeof(ICheckAddress));
                if (checker == null)
                {
                    result.Error = true;
                    result.Message = "The address checker module is missing, please verify the module is in the framework.";
                    return result;
                }

                AddressVerificationReply reply = checker.CheckAddress(item.ToAddress(), AddressVerificationMatchType.DEFAULT, AddressVerificationMatchType.DEFAULT,
                    information.Container, information.Logger, information.EventAggregator, information.BatchID);
                result.OutputObjects.Add(reply);
                result.Error = reply.Error;
                result.Message = reply.NotificationsToString;
            }
            catch (Exception e)
            {
                result.Error = true;
                result.Message = e.Message;
            }
            return result;
        }
    }
}
