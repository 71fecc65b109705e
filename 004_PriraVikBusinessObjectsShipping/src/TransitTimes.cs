/*
 * Holds delivery timing for a shipment: a ground transit day count, a delivery date and day, a
 * service commitment code and a published delivery time. The constructor seeds a day count of 99
 * and a parsed default date. FormattedString compares against those two defaults to choose between
 * a business-day phrase and a formatted date.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Transit Times
    /// </summary>
    [Serializable]
    public class TransitTimes : ICloneable
    {
        private int _GroundTimeInTransit;
        private string _PublishedDeliveryTime;        
        private string _ServiceCommitmentCode;
        private string _DeliveryDay;
        private DateTime _DeliveryDate;
        #region Accessors
        [Description("Ground Time In Transit")]
        public int GroundTimeInTransit
        {
            get
            {
                return _GroundTimeInTransit;
            }
            set
            {
                _GroundTimeInTransit = value;
            }
        }
        [Description("Delivery Date")]
        public DateTime DeliveryDate
        {
            get
            {
                return _DeliveryDate;
            }
            set
            {
                _DeliveryDate = value;
            }
        }
        [Description("Delivery Day")]
        public string DeliveryDay
        {
            get
            {
                return _DeliveryDay;
            }
            set
            {
                _DeliveryDay = value;
            }
        }
        [Description("Service Commitment Code")]
        public string ServiceCommitmentCode
        {
            get
            {
                return _ServiceCommitmentCode;
            }
            set
            {
                _ServiceCommitmentCode = value;
            }
        }
         [Description("Published Delivery Time")]
        public string PublishedDeliveryTime
        {
            get
            {
                return _PublishedDeliveryTime;
            }
            set
            {
                _PublishedDeliveryTime = value;
            }
        }
        #endregion
        public TransitTimes()
        {
            // This 99 and the default date below are the values FormattedString tests for, so
            // changing either default requires changing that check as well.
            this.GroundTimeInTransit = 99;
            // The string is parsed with the current culture. Month-first and day-first cultures
            // read it the same way, so this default and the comparison in FormattedString agree.
            this.DeliveryDate = DateTime.Parse("01/01/3001");
            DeliveryDay = "";
            ServiceCommitmentCode = "";
            PublishedDeliveryTime = "";
        }



        #region ICloneable Members

        /// <summary>
        /// Copies all five values. DateTime is a value type, so the copy shares nothing mutable
        /// with the source.
        /// </summary>
        public TransitTimes CloneObject()
        {
            TransitTimes E = new TransitTimes();
            E.GroundTimeInTransit = this.GroundTimeInTransit;
            E.DeliveryDate = this.DeliveryDate;
            E.DeliveryDay = this.DeliveryDay;
            E.ServiceCommitmentCode = this.ServiceCommitmentCode;
            E.PublishedDeliveryTime = this.PublishedDeliveryTime;
            return E;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion

        /// <summary>
        /// The string is built inside a try block. Any exception is swallowed, and the text built
        /// so far, which starts empty, is returned.
        /// </summary>
        public string FormattedString
        {
            get
            {
                string s = "";
                try
                {
                    // The business-day text is used only when a day count was set and the date is
                    // still the default. For example, GroundTimeInTransit = 3 with the default
                    // date gives "End of 3 business day(s)". If the count is still 99, the date
                    // branch runs even when the date is still the default.
                    if ((this.GroundTimeInTransit != 99) && (this.DeliveryDate == DateTime.Parse("01/01/3001")))
                    {
                        s = "End of " + GroundTimeInTransit.ToString() + " business day(s)";
                    }
                    else
                    {
                        // Produces the short weekday name, then month.day.year separated by dots,
                        // then the published time after one space.
                        s = this.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + this.PublishedDeliveryTime;
                    }
                    // Trim drops the trailing space left when PublishedDeliveryTime is empty.
                    s = s.Trim();
                }
                catch { }
                return s;
            }
        }
    }
}
