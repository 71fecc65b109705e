/*
 * Turns a parsed FSMS transaction into a LabelReprintReply by copying the raw transaction,
 * rejecting an empty field list, then mapping the recognised fields onto the reply in list order.
 * The transaction type becomes the ID, an error code becomes an error Message, and the master
 * tracking number becomes the single TrackingNumber. Any exception inside is printed to debug
 * output and the reply built so far is returned.
 */
using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Shipping.LormeVik
{
    public static class ConvertLabelReprintReply
    {
        public static LabelReprintReply ParseShipment(FSMSTransaction t)
        {
            LabelReprintReply deleteReply = new LabelReprintReply();

            try
            {
                // Copied first so the raw transaction is on the reply even when parsing stops
                // early below.
                deleteReply.Transacation = t.FSMSTransacation;

                if (t.Fields.Count == 0)// make sure something to process
                {
                    // An empty field list does not throw; the caller gets a reply marked Error
                    // with one error message.
                    deleteReply.Error = true;
                    deleteReply.Messages.Add(new Message(MessageType.Error, "Transaction string is empty, can not parse", "", -42));
                    return deleteReply;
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
                                deleteReply.ID = f.Value;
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
                                deleteReply.Messages.Add(m);

                                deleteReply.Error = true;
                                break;
                            }
                        case (int)ShipFieldIDs.MasterTrackingNumber:
                            {
                                TrackingNumbers trackingNumber = new TrackingNumbers();
                                trackingNumber.Number = f.Value;
                                // Assignment replaces any earlier value, so if this field appears
                                // more than once the last one wins.
                                deleteReply.TrackingNumber = trackingNumber;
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
                System.Diagnostics.Debug.Print("Parse Shipment - ConvertLabelReprintReply: " + e.Message);
            }

            return deleteReply;
        }
    }
}
