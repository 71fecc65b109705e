/*
 * Holds the outcome of rating one batch row: the imported column values, the shipment sent, the
 * per-service replies, a status and a message. Callers fill Reply with ShipmentReply entries. Each
 * per-service property then finds the first reply for its service through GetCharge, and
 * BuildCharges turns that reply into a CustomChargeModel, deriving a display string for the
 * transit time along the way. A service with no reply yields null rather than an empty model.
 * Message is rebuilt on every read by merging the stored text with the reply messages, and
 * ImportValuesToExportOrPrint flattens the imported values into a dictionary keyed by description.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;



namespace PriraVik.Desktop.Rating.Batches
{
    public class BatchReply
    {
        private object _InputObject;
        private int _RowIndex;
        private List<BatchImportedValue> _ImportValues;
        private BatchType _BatchType;
        private List<ShipmentReply> _Reply;
        private Shipment _Shipment;
        /// <summary>
        /// Starts as Not_Rated until a caller records an outcome.
        /// </summary>
        private Status _Status = Status.Not_Rated;
        /// <summary>
        /// Holds only the base text of the message and must stay non-null, because the Message
        /// getter calls Contains on it.
        /// </summary>
        private string _Message = "";

        private string _UniqueID;

        public BatchReply()
        {
            // Each instance gets a new GUID string as its identifier, which callers can overwrite
            // through the setter.
            UniqueID = Guid.NewGuid().ToString();
            // Defaults to a rating batch. Both lists start empty, so the lookups below find
            // nothing instead of meeting null, unless a caller later assigns null.
            BatchType = BatchType.Rate;
            Reply = new List<ShipmentReply>();
            ImportValues = new List<BatchImportedValue>();
        }

        /// <summary>
        /// Copies ImportValues into a new dictionary keyed by Description. When two values share a
        /// description, the first one is kept and later ones are dropped, so (A,1), (A,2), (B,3)
        /// give {A:1, B:3}. A null ImportValues gives an empty dictionary.
        /// </summary>
        public Dictionary<string, object> ImportValuesToExportOrPrint
        {
            get
            {
                var d = new Dictionary<string, object>();
                if (this.ImportValues != null)
                {



                    foreach (var item in ImportValues)
                    {
                        if (!d.ContainsKey(item.Description))
                        {
                            d.Add(item.Description, item.Value);
                        }
                    }
                }
                return d;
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
            // Rebuilt on every read. It starts from the stored text, then walks every message of
            // every reply in order and appends each one that qualifies, followed by "; ". Trim
            // removes only the final space, so a single added message leaves the result ending in
            // ";". Setting Message replaces only the stored base, so a later read can return more
            // than was set.
            get
            {
                var m = this._Message;
                if (this.Reply != null)
                {
                    foreach (var item in this.Reply)
                    {
                        foreach (var item2 in item.Messages)
                        {
                            // A message is skipped when its Text already appears in the text
                            // gathered so far, which keeps repeated texts out. Messages carrying
                            // any of the four listed codes are never appended.
                            if (!m.Contains(item2.Text) && item2.Code != "819" && item2.Code != "820" && item2.Code != "886" && item2.Code != "0")
                            {
                                m = m + item2 + "; ";
                            }
                        }
                    }
                }

                return m.Trim();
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
                // Uses the first reply whatever its service, and builds the model with that
                // reply's own service type. Returns null when there are no replies.
                if (this.Reply != null && this.Reply.Count > 0)
                {
                    return BuildCharges(this.Reply[0].Service, this.Reply[0]);
                }

                return null;
            }
        }
        [Description("PriraVik Priority Overnight®")]
        public CustomChargeModel PriorityOvernight
        {
            get
            {
                // Like the other single-service properties below, this delegates to GetCharge and
                // returns null when no reply has the service.
                return this.GetCharge(ServiceType.PriorityOvernight);
            }
        }
        [Description("PriraVik Ground®")]
        public CustomChargeModel Ground
        {
            get
            {
                return this.GetCharge(ServiceType.Ground);
            }
        }
        [Description("PriraVik Standard Overnight®")]
        public CustomChargeModel StandardOvernight
        {
            get
            {
                return this.GetCharge(ServiceType.StandardOvernight);
            }
        }
        [Description("PriraVik First Overnight Freight®")]
        public CustomChargeModel FirstOvernightFreight
        {
            get
            {
                return this.GetCharge(ServiceType.FirstOvernightFreight);
            }
        }
        [Description("PriraVik 2Day® A.M.")]
        public CustomChargeModel TwoDayAM
        {
            get
            {
                return this.GetCharge(ServiceType.TwoDayAM);
            }
        }
        [Description("PriraVik First Overnight®")]
        public CustomChargeModel FirstOvernight
        {
            get
            {
                return this.GetCharge(ServiceType.FirstOvernight);
            }
        }
        [Description("PriraVik 2Day®")]
        public CustomChargeModel TwoDay
        {
            get
            {
                return this.GetCharge(ServiceType.TwoDay);
            }
        }
        [Description("PriraVik Express Saver®")]
        public CustomChargeModel ExpressSaver
        {
            get
            {
                return this.GetCharge(ServiceType.ExpressSaver);
            }
        }
        [Description("PriraVik 1Day® Freight")]
        public CustomChargeModel OneDayFreight
        {
            get
            {
                return this.GetCharge(ServiceType.OneDayFreight);
            }
        }

        [Description("PriraVik 2Day® Freight")]
        public CustomChargeModel TwoDayFreight
        {
            get
            {
                return this.GetCharge(ServiceType.TwoDayFreight);
            }
        }

        [Description("PriraVik 3Day® Freight")]
        public CustomChargeModel ThreeDayFreight
        {
            get
            {
                return this.GetCharge(ServiceType.ThreeDayFreight);
            }
        }
        [Description("PriraVik Home Delivery®")]
        public CustomChargeModel HomeDelivery
        {
            get
            {
                return this.GetCharge(ServiceType.HomeDelivery);
            }
        }
        [Description("PriraVik SmartPost®")]
        public CustomChargeModel SmartPost
        {
            get
            {

                // Tries five service types in this order and returns the model for the first one
                // that has a reply. If none has a reply, the null from the last lookup is
                // returned.
                var v = this.GetCharge(ServiceType.SmartPostParcelSelect);

                if (v != null) return v;

                v = this.GetCharge(ServiceType.SMARTPOSTTEST);

                if (v != null) return v;

                v = this.GetCharge(ServiceType.SMARTPOSTTESTEXT);

                if (v != null) return v;

                v = this.GetCharge(ServiceType.SMARTPOSTTESTLTL);

                if (v != null) return v;

                v = this.GetCharge(ServiceType.SMARTPOSTTESTTESTXCM);



                return v;
            }
        }
        [Description("PriraVik Freight Economy")]
        public CustomChargeModel PriraVikFreightEconomy
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikFreightEconomy);
            }
        }
        [Description("PriraVik Freight Priority")]
        public CustomChargeModel PriraVikFreightPriority
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikFreightPriority);
            }
        }
        [Description("PriraVik International First®")]
        public CustomChargeModel InternationalFirst
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalFirst);
            }
        }
        [Description("PriraVik International Europe First®")]
        public CustomChargeModel InternationalEuropeFirst
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalEuropeFirst);
            }
        }
        [Description("PriraVik International Priority®")]
        public CustomChargeModel InternationalPriority
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikInternationalPriority);
            }
        }
        [Description("PriraVik International Economy®")]
        public CustomChargeModel InternationalEconomy
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalEconomy);
            }
        }
        [Description("PriraVik International Priority® Freight")]
        public CustomChargeModel InternationalPriorityFreight
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalPriorityFreight);
            }
        }
        [Description("PriraVik International Economy® Freight")]
        public CustomChargeModel InternationalEconomyFreight
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalEconomyFreight);
            }
        }
        [Description("PriraVik International Connect Plus")]
        public CustomChargeModel PriraVikInternationalConnectPlus
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikInternationalConnectPlus);
            }
        }
        [Description("PriraVik International Priority Express")]
        public CustomChargeModel InternationalPriorityExpress
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalPriorityExpress);
            }
        }
        [Description("PriraVik International Priority Plus")]
        public CustomChargeModel PriraVikInternationalPriorityPlus
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikInternationalPriorityPlus);
            }
        }

        /// <summary>
        /// Returns the model for the first reply whose Service equals the requested type. Returns
        /// null when Reply is null or has no match, and later replies with the same service are
        /// ignored. The count check ensures BuildCharges receives a matching reply.
        /// </summary>
        private CustomChargeModel GetCharge(ServiceType service)
        {
            if (this.Reply == null || this.Reply.Count(k => k.Service == service) < 1)
            {
                return null;
            }

            var charges = this.Reply.FirstOrDefault(k => k.Service == service);

            return BuildCharges(service, charges);
        }

        /// <summary>
        /// Wraps a reply's charges and transit time in a CustomChargeModel and picks the display
        /// text for the transit time. Assigning Rates in the initializer also copies the rate zone
        /// and quote numbers through the model's setter. When there is no transit time, the display
        /// text stays empty.
        /// </summary>
        private static CustomChargeModel BuildCharges(ServiceType service, ShipmentReply r)
        {
            var model = new CustomChargeModel { ServiceType = service, Rates = r.Charges };

            var formattedTT = string.Empty;

            if (r.TransitTime != null)
            {
                // The freight branch is chosen by the enum name: any service whose name contains
                // "freight" in any letter case takes it, for example OneDayFreight or
                // InternationalEconomyFreight.
                if (service.ToString().ToUpper().Contains("FREIGHT"))
                {
                    // A freight guarantee surcharge above zero on any of the list, multi-weight or
                    // net charges marks the date as guaranteed. The list and net charge objects
                    // must be present; a missing multi-weight charge counts as no surcharge.
                    if (r.Charges.ListCharge.Surcharge_FREIGHT_GUARANTEE > 0 || (r.Charges.MultiWeightCharge != null && r.Charges.MultiWeightCharge.Surcharge_FREIGHT_GUARANTEE > 0) || r.Charges.NetCharge.Surcharge_FREIGHT_GUARANTEE > 0)
                    {
                        // The guaranteed text is the delivery date as an abbreviated weekday
                        // followed by month.day.year, then the published delivery time.
                        formattedTT = "Guaranteed on: " + r.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + r.TransitTime.PublishedDeliveryTime;
                    }
                    else
                    {
                        // A formatted string containing 01.01.3001 shows a pointer to the messages
                        // instead of a date, and its trailing space is kept.
                        if (r.TransitTime.FormattedString.Contains("01.01.3001"))
                        {
                            formattedTT = "**SEE MESSAGES** ";
                        }
                        else
                        {
                            formattedTT = r.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " +
                                           r.TransitTime.PublishedDeliveryTime;
                        }
                    }
                }
                else
                {
                    // For non-freight services, the same date string clears the text. Otherwise
                    // the reply's own formatted string is shown unchanged.
                    if (r.TransitTime.FormattedString.Contains("01.01.3001"))
                    {
                        formattedTT = string.Empty;
                    }
                    else
                    {
                        formattedTT = r.TransitTime.FormattedString;
                    }
                }
            }

            // The raw transit time is stored alongside the display text, even when it is null.
            model.TransitTimePretty = formattedTT;
            model.TransitTime = r.TransitTime;

            return model;
        }
    }
}
