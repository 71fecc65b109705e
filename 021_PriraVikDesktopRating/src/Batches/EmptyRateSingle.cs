/*
 * Holds one batch row in export form: the imported column values, a message, a status, a single
 * charge and a flat list of ExportCustomCharge entries. Each per-service property searches Charges
 * for the first entry of its service type. When nothing matches, it returns a new empty
 * ExportCustomCharge instead of null. SingleCharge is a plain stored value, not derived from
 * Charges. The constructor fills the lists, the single charge, the message and the status, so a
 * row with no rates can still be written out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Rating.Batches
{
    public class EmptyRateSingle
    {
        private List<BatchImportedValue> _ImportValues;
        /// <summary>
        /// Starts with empty lists, an empty single charge, an empty message and Not_Rated, so a
        /// row that was never rated still has a value for each of these columns.
        /// </summary>
        public EmptyRateSingle()
        {

            Charges = new List<ExportCustomCharge>();
            ImportValues = new List<BatchImportedValue>();
            SingleCharge = new ExportCustomCharge();
            Message = string.Empty;
            Status = Status.Not_Rated;


        }

        public List<BatchImportedValue> ImportValues
        {
            get { return _ImportValues; }
            set { _ImportValues = value; }
        }

        public Dictionary<string, object> ImportValuesToExportOrPrint
        {
            get
            {
                // Builds a new dictionary on each read, keyed by Description. Only the first value
                // seen for a description is kept, and a null ImportValues yields no entries.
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
        /// <summary>
        /// Must stay non-null, because the lookups call Count on it directly.
        /// </summary>
        public List<ExportCustomCharge> Charges { get; set; }
        [Description("Message")]
        public string Message { get; set; }
        [Description("Status")]
        public Status Status { get; set; }
        /// <summary>
        /// Stored as given and never looked up in Charges.
        /// </summary>
        [Description("Single Charge")]
        public ExportCustomCharge SingleCharge { get; set; }

        [Description("Priority Overnight")]
        public ExportCustomCharge PriorityOvernight
        {
            get
            {
                // Like the other single-service properties here, this delegates to GetCharge and
                // gets a fresh empty charge when the service is absent.
                return this.GetCharge(ServiceType.PriorityOvernight);
            }
        }

        [Description("PriraVik Ground®")]
        public ExportCustomCharge Ground
        {
            get
            {
                return this.GetCharge(ServiceType.Ground);
            }
        }
        [Description("PriraVik Standard Overnight®")]
        public ExportCustomCharge StandardOvernight
        {
            get
            {
                return this.GetCharge(ServiceType.StandardOvernight);
            }
        }
        [Description("PriraVik First Overnight Freight®")]
        public ExportCustomCharge FirstOvernightFreight
        {
            get
            {
                return this.GetCharge(ServiceType.FirstOvernightFreight);
            }
        }
        [Description("PriraVik 2Day® A.M.")]
        public ExportCustomCharge TwoDayAM
        {
            get
            {
                return this.GetCharge(ServiceType.TwoDayAM);
            }
        }
        [Description("PriraVik First Overnight®")]
        public ExportCustomCharge FirstOvernight
        {
            get
            {
                return this.GetCharge(ServiceType.FirstOvernight);
            }
        }
        [Description("PriraVik 2Day®")]
        public ExportCustomCharge TwoDay
        {
            get
            {
                return this.GetCharge(ServiceType.TwoDay);
            }
        }
        [Description("PriraVik Express Saver®")]
        public ExportCustomCharge ExpressSaver
        {
            get
            {
                return this.GetCharge(ServiceType.ExpressSaver);
            }
        }
        [Description("PriraVik 1Day® Freight")]
        public ExportCustomCharge OneDayFreight
        {
            get
            {
                return this.GetCharge(ServiceType.OneDayFreight);
            }
        }

        [Description("PriraVik 2Day® Freight")]
        public ExportCustomCharge TwoDayFreight
        {
            get
            {
                return this.GetCharge(ServiceType.TwoDayFreight);
            }
        }

        [Description("PriraVik 3Day® Freight")]
        public ExportCustomCharge ThreeDayFreight
        {
            get
            {
                return this.GetCharge(ServiceType.ThreeDayFreight);
            }
        }
        [Description("PriraVik Home Delivery®")]
        public ExportCustomCharge HomeDelivery
        {
            get
            {
                return this.GetCharge(ServiceType.HomeDelivery);
            }
        }
        [Description("PriraVik SmartPost®")]
        public ExportCustomCharge SmartPost
        {
            get
            {
                // Checks five service types in order and returns the first one present. Each count
                // check ensures that the following GetCharge call finds a real entry, and a new
                // empty charge is returned when none of the five is present.
                if (Charges.Count(k => k.ServiceType == ServiceType.SmartPostParcelSelect) > 0)
                {
                    return this.GetCharge(ServiceType.SmartPostParcelSelect);

                }

                if (Charges.Count(k => k.ServiceType == ServiceType.SMARTPOSTTEST) > 0)
                {
                    return this.GetCharge(ServiceType.SMARTPOSTTEST);

                }

                if (Charges.Count(k => k.ServiceType == ServiceType.SMARTPOSTTESTEXT) > 0)
                {
                    return this.GetCharge(ServiceType.SMARTPOSTTESTEXT);

                }
                if (Charges.Count(k => k.ServiceType == ServiceType.SMARTPOSTTESTLTL) > 0)
                {
                    return this.GetCharge(ServiceType.SMARTPOSTTESTLTL);

                }

                if (Charges.Count(k => k.ServiceType == ServiceType.SMARTPOSTTESTTESTXCM) > 0)
                {
                    return this.GetCharge(ServiceType.SMARTPOSTTESTTESTXCM);

                }

                return new ExportCustomCharge();
            }
        }
        [Description("PriraVik Freight Economy")]
        public ExportCustomCharge PriraVikFreightEconomy
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikFreightEconomy);
            }
        }
        [Description("PriraVik Freight Priority")]
        public ExportCustomCharge PriraVikFreightPriority
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikFreightPriority);
            }
        }
        [Description("PriraVik International First®")]
        public ExportCustomCharge InternationalFirst
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalFirst);
            }
        }
        [Description("PriraVik International Europe First®")]
        public ExportCustomCharge InternationalEuropeFirst
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalEuropeFirst);
            }
        }
        [Description("PriraVik International Priority®")]
        public ExportCustomCharge InternationalPriority
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikInternationalPriority);
            }
        }

        [Description("PriraVik International Economy®")]
        public ExportCustomCharge InternationalEconomy
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalEconomy);
            }
        }

        [Description("PriraVik International Priority® Freight")]
        public ExportCustomCharge InternationalPriorityFreight
        {
            get
            {
                // Performs the same search as GetCharge, written inline.
                if (Charges.Count(k => k.ServiceType == ServiceType.InternationalPriorityFreight) > 0)
                {
                    return Charges.FirstOrDefault(k => k.ServiceType == ServiceType.InternationalPriorityFreight);
                }

                return new ExportCustomCharge();
            }
        }
        [Description("PriraVik International Economy® Freight")]
        public ExportCustomCharge InternationalEconomyFreight
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalEconomyFreight);
            }
        }
        [Description("PriraVik International Connect Plus")]
        public ExportCustomCharge PriraVikInternationalConnectPlus
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikInternationalConnectPlus);
            }
        }
        [Description("PriraVik International Priority Express")]
        public ExportCustomCharge InternationalPriorityExpress
        {
            get
            {
                return this.GetCharge(ServiceType.InternationalPriorityExpress);
            }
        }
        [Description("PriraVik International Priority Plus")]
        public ExportCustomCharge PriraVikInternationalPriorityPlus
        {
            get
            {
                return this.GetCharge(ServiceType.PriraVikInternationalPriorityPlus);
            }
        }

        /// <summary>
        /// Starts from a new empty charge and swaps in the first entry with the requested service
        /// type, so a second entry with the same type is never returned. Each call for an absent
        /// service returns a different empty instance.
        /// </summary>
        private ExportCustomCharge GetCharge(ServiceType service)
        {
            var c = new ExportCustomCharge();

            if (Charges.Count(k => k.ServiceType == service) > 0)
            {
                c = Charges.FirstOrDefault(k => k.ServiceType == service);
            }

            return c;

        }
    }
}
