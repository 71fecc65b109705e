using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// One rate line of the rating screens, made from a web service reply: the service, its
    /// transit (delivery) date and each charge kind as formatted text and as a breakdown.
    /// </summary>
    public class DisplayedRateInformation : BaseModel
    {
        public DisplayedRateInformation()
        {
            TransitTimePretty = string.Empty;
            FormattedNet = string.Empty;
            FormattedList = string.Empty;
            FormattedMWT = string.Empty;
            FormattedOneRate = string.Empty;
            FormattedNetQuoteNbr = string.Empty;
            FormattedListQuoteNbr = string.Empty;
            // A line made without a reply (a call-for-availability line) has empty charges.
            Charges = new Charges();
        }

        /// <param name="reply">The reply the line shows.</param>
        /// <param name="shipment">The shipment that was rated.</param>
        /// <param name="shipmentBO">The shipment as the shipping module holds it.</param>
        /// <param name="freightClassesToolTip">Freight class lines shown as the tool tip.</param>
        /// <param name="showTransitTime">True to fill the transit time text.</param>
        /// <param name="toolTipDisabled">True to show no freight class tool tip.</param>
        public DisplayedRateInformation(ShipmentReply reply, ShipmentLite shipment, Shipment shipmentBO, List<string> freightClassesToolTip, bool showTransitTime, bool toolTipDisabled)
            : this()
        {
            Reply = reply;
            Service = reply.Service;
            Charges = reply.Charges;
            if (reply.TransitTime != null)
            {
                TransitTime = reply.TransitTime.DeliveryDate;
                if (showTransitTime)
                {
                    TransitTimePretty = reply.TransitTime.FormattedString;
                }
            }
            if (!toolTipDisabled && freightClassesToolTip != null)
            {
                FreightClassesToolTip = string.Join("\n", freightClassesToolTip);
            }
            if (Charges != null)
            {
                FormattedNet = Format(Charges.NetCharge);
                FormattedList = Format(Charges.ListCharge);
                FormattedMWT = Format(Charges.MultiWeightCharge);
                FormattedOneRate = Format(Charges.OneRateCharge);
                NetRateBreakDown = Charges.NetCharge?.FormattedString;
                ListRateBreakDown = Charges.ListCharge?.FormattedString;
                MWTRateBreakDown = Charges.MultiWeightCharge?.FormattedString;
                OneRateBreakDown = Charges.OneRateCharge?.FormattedString;
                RateZone = Charges.RateZone;
                TotalBilledWeight = Charges.BilledWeight;
                DetailChargesNet = new DetailCharges(Charges.NetCharge);
                DetailChargesList = new DetailCharges(Charges.ListCharge);
                DetailChargesMWT = new DetailCharges(Charges.MultiWeightCharge);
                DetailChargesOneRate = new DetailCharges(Charges.OneRateCharge);
            }
            if (reply.Messages != null)
            {
                Message = string.Join("\n", reply.Messages.Select(m => m.Text));
            }
            TotalActualWeight = reply.TotalShipmentWeight;
            TotalPackageCount = reply.PackageCount;
        }

        private static string Format(Charge charge)
        {
            return charge == null ? string.Empty : charge.TotalNetChargeWithHandling.ToString("0.00");
        }

        public ShipmentReply Reply { get; set; }
        public ServiceType Service { get; set; }
        public Charges Charges { get; set; }
        public DateTime TransitTime { get; set; }
        public string TransitTimePretty { get; set; }
        public string FreightClassesToolTip { get; set; }
        public string FormattedNet { get; set; }
        public string FormattedList { get; set; }
        public string FormattedMWT { get; set; }
        public string FormattedOneRate { get; set; }
        public string FormattedNetQuoteNbr { get; set; }
        public string FormattedListQuoteNbr { get; set; }
        public string NetRateBreakDown { get; set; }
        public string ListRateBreakDown { get; set; }
        public string MWTRateBreakDown { get; set; }
        public string OneRateBreakDown { get; set; }
        public DetailCharges DetailChargesNet { get; set; }
        public DetailCharges DetailChargesList { get; set; }
        public DetailCharges DetailChargesMWT { get; set; }
        public DetailCharges DetailChargesOneRate { get; set; }
        public string RateZone { get; set; }
        public string Message { get; set; }
        public decimal TotalBilledWeight { get; set; }
        public decimal TotalActualWeight { get; set; }
        public int TotalPackageCount { get; set; }
    }
}
