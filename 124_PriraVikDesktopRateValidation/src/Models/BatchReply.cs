/*
 * Holds one batch row's input, imported column values, status and the shipment replies returned
 * for it, and derives display data from those replies on every read. The message getter merges the
 * stored message with reply messages. Each per-service charge property asks GetCharge for the
 * first reply of that service. GetCharge then hands it to BuildCharges, which copies the charges
 * and builds a readable transit-time string. Nothing is cached, so results always reflect the
 * current Reply list.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace PriraVik.Desktop.RateValidation.Models
{
    public class BatchReply
    {
        private object _InputObject;
        private int _RowIndex;
        private List<BatchImportedValue> _ImportValues;
        private BatchType _BatchType;
        private Status _Status = Status.Not_Rated;
        private List<ShipmentReply> _Reply;
        private Shipment _Shipment;
        private string _UniqueID;
        private string _Message = "";

        public BatchReply()
        {
            // Each new instance gets its own GUID string as UniqueID, which stays until the setter
            // replaces it.
            UniqueID = Guid.NewGuid().ToString();
            BatchType = BatchType.Rate;
            // Both lists start empty so the derived getters can iterate at once; the setters can
            // still assign null, which is why those getters check for it.
            Reply = new List<ShipmentReply>();
            ImportValues = new List<BatchImportedValue>();
        }


        /// <summary>
        /// Builds a fresh dictionary on every read, keyed by each imported value's Description, and
        /// the first entry wins on duplicates: values ("Weight", 5) and ("Weight", 7) give
        /// {"Weight": 5}.
        /// </summary>
        public Dictionary<string, object> ImportValuesToExportOrPrint
        {
            get
            {
                var values = new Dictionary<string, object>();

                if (ImportValues != null)
                {
                    foreach (var ImportValue in ImportValues)
                    {
                        if (!values.ContainsKey(ImportValue.Description))
                            values.Add(ImportValue.Description, ImportValue.Value);
                    }
                }

                return values;
            }
        }


        [Description("Batch Mapped Values")]
        public object InputObject
        {
            get { return _InputObject; }
            set { _InputObject = value; }
        }

        [Description("Status")]
        public Status Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        [Description("Row Index")]
        public int RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }

        public List<BatchImportedValue> ImportValues
        {
            get { return _ImportValues; }
            set { _ImportValues = value; }
        }

        [Description("Batch Type")]
        public BatchType BatchType
        {
            get { return _BatchType; }
            set { _BatchType = value; }
        }

        [Description("Replies")]
        public List<ShipmentReply> Reply
        {
            get { return _Reply; }
            set { _Reply = value; }
        }

        [Description("Shipment Input")]
        public Shipment Shipment
        {
            get { return _Shipment; }
            set { _Shipment = value; }
        }

        [Description("Message")]
        public string Message
        {
            get
            {
                // Starts from the stored message and appends reply messages to it; the stored
                // _Message itself is never changed by this getter.
                string messageOut = _Message;
                if (Reply != null)
                {
                    foreach (var r in Reply)
                    {
                        foreach (var m in r.Messages)
                        {
                            // A message whose text already occurs anywhere in the accumulated
                            // string is skipped, so the same text from several replies appears
                            // once.
                            if (!messageOut.Contains(m.Text))
                            {
                                // Messages with codes 819, 820, 886 or 0 are never appended.
                                if (!(m.Code == "819" || m.Code == "820" || m.Code == "886" || m.Code == "0"))
                                    messageOut += m + "; ";
                            }
                        }
                    }
                }

                // Each appended piece ends in "; ", so Trim drops only the final space: an empty
                // stored message plus one message "X" gives "X;".
                return messageOut.Trim();
            }
            set { _Message = value; }
        }

        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }

        [Description("Rate Single Service Charge")]
        public CustomChargeModel SingleCharge
        {
            get
            {
                // Uses the first reply whatever its service, passing that reply's own service type
                // to BuildCharges; null when there are no replies.
                if (Reply != null && Reply.Count > 0)
                    return BuildCharges(Reply[0].Service, Reply[0]);

                return null;
            }
        }

        [Description("PriraVik Priority Overnight®")]
        public CustomChargeModel PriorityOvernight
        {
            // Like the other per-service properties, this returns null when no reply for the
            // service exists, so each column is empty for services that were not rated.
            get { return GetCharge(ServiceType.PriorityOvernight); }
        }

        [Description("PriraVik Ground®")]
        public CustomChargeModel Ground
        {
            get { return GetCharge(ServiceType.Ground); }
        }

        [Description("PriraVik Standard Overnight®")]
        public CustomChargeModel StandardOvernight
        {
            get { return GetCharge(ServiceType.StandardOvernight); }
        }

        [Description("PriraVik First Overnight Freight®")]
        public CustomChargeModel FirstOvernightFreight
        {
            get { return GetCharge(ServiceType.FirstOvernightFreight); }
        }


        [Description("PriraVik 2Day® A.M.")]
        public CustomChargeModel TwoDayAM
        {
            get { return GetCharge(ServiceType.TwoDayAM); }
        }

        [Description("PriraVik First Overnight®")]
        public CustomChargeModel FirstOvernight
        {
            get { return GetCharge(ServiceType.FirstOvernight); }
        }

        [Description("PriraVik 2Day®")]
        public CustomChargeModel TwoDay
        {
            get { return GetCharge(ServiceType.TwoDay); }
        }

        [Description("PriraVik Express Saver®")]
        public CustomChargeModel ExpressSaver
        {
            get { return GetCharge(ServiceType.ExpressSaver); }
        }

        [Description("PriraVik 1Day® Freight")]
        public CustomChargeModel OneDayFreight
        {
            get { return GetCharge(ServiceType.OneDayFreight); }
        }


        [Description("PriraVik 2Day® Freight")]
        public CustomChargeModel TwoDayFreight
        {
            get { return GetCharge(ServiceType.TwoDayFreight); }
        }


        [Description("PriraVik 3Day® Freight")]
        public CustomChargeModel ThreeDayFreight
        {
            get { return GetCharge(ServiceType.ThreeDayFreight); }
        }

        [Description("PriraVik Home Delivery®")]
        public CustomChargeModel HomeDelivery
        {
            get { return GetCharge(ServiceType.HomeDelivery); }
        }

        [Description("PriraVik SmartPost®")]
        public CustomChargeModel SmartPost
        {
            get
            {
                // SmartPost replies may come back under any of five service types; these are tried
                // in this fixed order and the first one found is returned.
                var temp = GetCharge(ServiceType.SMART_POST);
                if (temp != null) return temp;
                temp = GetCharge(ServiceType.SmartPostParcelSelect);
                if (temp != null) return temp;
                temp = GetCharge(ServiceType.SmartPostBoundPrintedMatter);
                if (temp != null) return temp;
                temp = GetCharge(ServiceType.SmartPostMedia);
                if (temp != null) return temp;
                temp = GetCharge(ServiceType.SmartPostParcelPost);
                return temp;
            }
        }


        [Description("PriraVik Freight Economy")]
        public CustomChargeModel PriraVikFreightEconomy
        {
            get { return GetCharge(ServiceType.PriraVikFreightEconomy); }
        }

        [Description("PriraVik Freight Priority")]
        public CustomChargeModel PriraVikFreightPriority
        {
            get { return GetCharge(ServiceType.PriraVikFreightPriority); }
        }

        [Description("PriraVik International First®")]
        public CustomChargeModel InternationalFirst
        {
            get { return GetCharge(ServiceType.InternationalFirst); }
        }

        [Description("PriraVik International Europe First®")]
        public CustomChargeModel InternationalEuropeFirst
        {
            get { return GetCharge(ServiceType.InternationalEuropeFirst); }
        }

        [Description("PriraVik International Priority®")]
        public CustomChargeModel InternationalPriority
        {
            get { return GetCharge(ServiceType.PriraVikInternationalPriority); }
        }

        [Description("PriraVik International Economy®")]
        public CustomChargeModel InternationalEconomy
        {
            get { return GetCharge(ServiceType.InternationalEconomy); }
        }

        [Description("PriraVik International Priority® Freight")]
        public CustomChargeModel InternationalPriorityFreight
        {
            get { return GetCharge(ServiceType.InternationalPriorityFreight); }
        }

        [Description("PriraVik International Economy® Freight")]
        public CustomChargeModel InternationalEconomyFreight
        {
            get { return GetCharge(ServiceType.InternationalEconomyFreight); }
        }

        private CustomChargeModel GetCharge(ServiceType service)
        {
            // Null Reply or no reply for the service gives null, which keeps BuildCharges from
            // getting a null reply.
            if (Reply == null || Reply.Count(k => k.Service == service) < 1) return null;

            // When several replies share a service, only the first in list order is used.
            var r = Reply.FirstOrDefault(k => k.Service == service);

            return BuildCharges(service, r);
        }

        /// <summary>
        /// Copies the reply's charges into a new model and chooses the TransitTimePretty text by
        /// service kind; r must not be null because its Charges are read right away.
        /// </summary>
        private static CustomChargeModel BuildCharges(ServiceType service, ShipmentReply r)
        {
            var rOut = new CustomChargeModel
            {
                ServiceType = service,
                Rates = r.Charges,
            };
            // Stays empty when the reply has no transit time, and the model then also holds a null
            // TransitTime.
            string transitTimeString = string.Empty;
            if (r.TransitTime != null)
            {
                // Freight is detected by the enum name containing FREIGHT. This covers
                // EMP_PRIRAVIK_FREIGHT_ECONOMY as well as the INT_..._FREIGHT services.
                if (service.ToString().ToUpper().Contains("FREIGHT"))
                {
                    // Counts as guaranteed if the list, the optional multi-weight or the net
                    // charge carries a freight-guarantee surcharge above zero; a null
                    // MultiWeightCharge is simply skipped.
                    if (r.Charges.ListCharge.Surcharge_FREIGHT_GUARANTEE > 0 ||
                        (r.Charges.MultiWeightCharge != null && r.Charges.MultiWeightCharge.Surcharge_FREIGHT_GUARANTEE > 0) ||
                        r.Charges.NetCharge.Surcharge_FREIGHT_GUARANTEE > 0)
                    {
                        // The date is written as abbreviated weekday then month.day.year, followed
                        // by the published delivery time.
                        transitTimeString = "Guaranteed on: " + r.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " +
                                            r.TransitTime.PublishedDeliveryTime;
                    }
                    else if (r.TransitTime.FormattedString.Contains("01.01.3001"))
                    {
                        // For freight without a guarantee, a formatted string containing
                        // 01.01.3001 is replaced by a pointer to the messages instead of a date.
                        transitTimeString = "**SEE MESSAGES** ";
                    }
                    else
                    {
                        transitTimeString = r.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " +
                                            r.TransitTime.PublishedDeliveryTime;
                    }
                }
                else if (service == ServiceType.SMART_POST ||
                            service == ServiceType.SmartPostParcelSelect ||
                            service == ServiceType.SmartPostMedia ||
                            service == ServiceType.SmartPostBoundPrintedMatter ||
                            service == ServiceType.SmartPostParcelPost)
                {
                    // The published delivery time is placed in a day-count sentence: a value of
                    // "3" yields "End of 3 business day(s)".
                    transitTimeString = "End of " + r.TransitTime.PublishedDeliveryTime + " business day(s)";
                }
                else if (r.TransitTime.FormattedString.Contains("01.01.3001"))
                {
                    // For non-freight, non-SmartPost services the same 01.01.3001 text gives an
                    // empty string instead of a pointer to messages.
                    transitTimeString = string.Empty;
                }
                else
                {
                    // Other services show the transit time's own formatted string unchanged.
                    transitTimeString = r.TransitTime.FormattedString;
                }
            }


            rOut.TransitTimePretty = transitTimeString;
            // The raw transit time is kept alongside the text so callers can still read its
            // fields.
            rOut.TransitTime = r.TransitTime;


            return rOut;
        }
    }
}
