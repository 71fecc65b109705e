/*
 * Turns a parsed FSMS transaction into a ShipmentReply by copying the raw transaction, rejecting
 * an empty field list, then mapping the recognised fields onto the reply in list order. The
 * transaction type becomes the ID, and an error code becomes an error Message whose text comes
 * from the error-message field. Each master tracking number is appended to the reply's tracking
 * number list with a fixed form id. Any exception inside is printed to debug output and the reply
 * built so far is returned.
 */
using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Shipping.LormeVik
{
    public static class ConvertIPDCreateConfirmReply
    {
        /// <summary>
        /// Converts the specified transaction into an IPDCreateConfirm reply.
        /// </summary>
        /// <param name="t">The transaction to convert into a ShipmentReply DO</param>
        /// <returns>An IPDCreateConfirmReply</returns>
        public static ShipmentReply ParseShipment(FSMSTransaction t)
        {
            ShipmentReply shipment = new ShipmentReply();

            try
            {
                // Copied first so the raw transaction is on the reply even when parsing stops
                // early below.
                shipment.Transacation = t.FSMSTransacation;

                if (t.Fields.Count == 0)// make sure something to process
                {
                    // An empty field list does not throw; the caller gets a reply marked Error
                    // with one error message.
                    shipment.Error = true;
                    shipment.Messages.Add(new Message(MessageType.Error, 
                                                      "Transaction string is empty, can not parse", "", 
                                                      -42));

                    return shipment;
                }

                foreach (FSMSField f in t.Fields)
                {
                    switch (f.FieldNumber)
                    {
                        case 0:
                            {
                                break;
                            }
                        case (int)ShipFieldIDs.TransactionType:
                            {
                                shipment.ID = f.Value;
                                break;
                            }
                        case (int)ShipFieldIDs.ErrorCode:
                            {
                                Message m = new Message();
                                m.Type = MessageType.Error;
                                m.Code = f.Value;
                                // The text is looked up from the transaction by field id rather
                                // than taken from the loop, and each error code field adds its own
                                // Message.
                                m.Text = t.getField((int)ShipFieldIDs.ErrorMessage, 0).Value;
                                shipment.Messages.Add(m);

                                shipment.Error = true;
                                break;
                            }
                        case (int)ShipFieldIDs.MasterTrackingNumber:
                            {
                                TrackingNumbers trackingNumber = new TrackingNumbers();
                                trackingNumber.Number = f.Value;
                                // Every tracking number from this reply gets the same FormID
                                // "431".
                                trackingNumber.FormID = "431";//<-- IPD_CREATE_CONFIRM ADD
                                // Add appends rather than replaces, so if the transaction carries
                                // this field twice, both tracking numbers end up in the list.
                                shipment.TrackingNumber.Add(trackingNumber);
                                break;
                            }
                        default:
                            {
                                string sValue = f.FormattedField;
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so the caller receives a reply holding only what
                // was set before the failure, and Error is true only if an error field or empty
                // input had already set it.
                System.Diagnostics.Debug.Print("Parse Shipment - ParseShipment: " + e.Message);
            }

            return shipment;
        }
    }
}
