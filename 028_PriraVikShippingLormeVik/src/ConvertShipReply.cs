using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Shipping.LormeVik
{
    /// <summary>
    /// Reply field numbers the reply converters read. The numbers are the ones the requests in
    /// OpenShip write and read: 1 the transaction label, 2 the error code, 3 the error text,
    /// 29/526 a tracking number and its form ID, 28/527 the COD return number and form ID,
    /// 1123 the master tracking number and 1274 the service code.
    /// </summary>
    public enum ShipFieldIDs
    {
        TransactionType = 1,
        ErrorCode = 2,
        ErrorMessage = 3,
        CODReturnTrackingNumber = 28,
        TrackingNumber = 29,
        TrackingNumberFormID = 526,
        CODReturnFormID = 527,
        MasterTrackingNumber = 1123,
        ServiceTypeCode = 1274
    }

    /// <summary>
    /// Converts a ship, add package or confirm reply to a ShipmentReply: errors, tracking numbers
    /// (one PackageReply each), the master tracking number and the service code. Fields it does
    /// not know are left out.
    /// </summary>
    public static class ConvertShipReply
    {
        public static ShipmentReply ParseShipment(FSMSTransaction t)
        {
            ShipmentReply shipReply = new ShipmentReply();

            try
            {
                shipReply.Transacation = t.FSMSTransacation;

                if (t.Fields.Count == 0)
                {
                    shipReply.Error = true;
                    shipReply.Messages.Add(new Message(MessageType.Error, "Transaction string is empty, can not parse", "", -42));
                    return shipReply;
                }

                foreach (FSMSField f in t.Fields)
                {
                    switch (f.FieldNumber)
                    {
                        case (int)ShipFieldIDs.TransactionType:
                            shipReply.ID = f.Value;
                            break;
                        case (int)ShipFieldIDs.ErrorCode:
                            {
                                Message m = new Message();
                                m.Type = MessageType.Error;
                                m.Code = f.Value;
                                m.Text = t.getField((int)ShipFieldIDs.ErrorMessage, 0).Value;
                                shipReply.Messages.Add(m);
                                shipReply.Error = true;
                                break;
                            }
                        case (int)ShipFieldIDs.TrackingNumber:
                            {
                                TrackingNumbers trackingNumber = new TrackingNumbers();
                                trackingNumber.Number = f.Value;
                                trackingNumber.FormID = t.getField((int)ShipFieldIDs.TrackingNumberFormID, f.RecurranceNumber).Value;
                                shipReply.TrackingNumber.Add(trackingNumber);

                                PackageReply package = new PackageReply();
                                package.TrackingNumber = trackingNumber.CloneObject();
                                shipReply.Packages.Add(package);
                                break;
                            }
                        case (int)ShipFieldIDs.MasterTrackingNumber:
                            shipReply.MasterTrackingNumber.Number = f.Value;
                            break;
                        case (int)ShipFieldIDs.ServiceTypeCode:
                            shipReply.ServiceTypeNumericCode = f.Value;
                            break;
                    }
                }
                shipReply.PackageCount = shipReply.Packages.Count;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Print("Parse Shipment - ConvertShipReply: " + e.Message);
            }

            return shipReply;
        }
    }
}
