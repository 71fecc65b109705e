using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Shipping.Integration;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Batch provider of the "Shipping Import To Hold" batch: each imported shipment is saved to
    /// the hold file for the signed-in user instead of being processed.
    /// </summary>
    public class BatchToHoldProvider : IIntegrationBatchable
    {
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            var br = new IntegrationBatchReply();
            if (information == null)
            {
                br.Error = true;
                br.Message = "Batch information not supplied.";
                return br;
            }
            br.BatchJobID = information.UniqueJobID;
            if (information.RowIndex.HasValue) br.RowIndex = information.RowIndex.Value;
            br.InputObject = information.InputObject;

            Shipment ship = information.InputObject as Shipment;
            if (ship == null)
            {
                br.Error = true;
                br.Message = "The batch item is not a shipment.";
                return br;
            }
            try
            {
                new HoldFile(information.EventAggregator, information.Container, information.Logger).Save(ship);
                br.OutputObjects.Add(ship);
                br.Message = "Shipment saved to the hold file.";
            }
            catch (Exception ex)
            {
                br.Error = true;
                br.Message = ex.Message;
            }
            return br;
        }
    }
}
