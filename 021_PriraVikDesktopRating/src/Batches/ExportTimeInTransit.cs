using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Rating.Batches
{
    /// <summary>
    /// Rating Export Time In Transit
    /// </summary>
    public class ExportTimeInTransit
    {
        public ExportTimeInTransit()
        {
            // new DateTime() is DateTime.MinValue; readers have to treat that as no delivery date
            // returned, not as a real date.
            this.DeliveryDate = new DateTime();
            // Empty strings, not null, so a row with no transit data still writes every column.
            this.PublishedDeliveryTime = string.Empty;
            this.FormattedTransitTime = string.Empty;
            // Zero days stands for not supplied, so a same-day result can't be told apart from a
            // missing one by this field alone.
            this.GroundTimeInTransit = 0;
        }

        /// <summary>
        /// Gets or sets the PublishedDeliveryTime
        /// </summary>
        [Description("Time In Transit Published Delivery Time")]
        public string PublishedDeliveryTime { get; set; }

        /// <summary>
        /// Gets or sets the FormattedTransitTime
        /// </summary>
        [Description("Formatted Transit Time")]
        public string FormattedTransitTime { get; set; }

        /// <summary>
        /// Gets or sets the DeliveryDate
        /// </summary>
        [Description("Time In Transit Delivery Date")]
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the GroundTimeInTransit
        /// </summary>
        [Description("Ground Time In Transit Number Of Days")]
        public int GroundTimeInTransit { get; set; }

    } // END CLASS: ExportTimeInTransit
} // END NAMESPACE: PriraVik.Desktop.Rating.Batches
