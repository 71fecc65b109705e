/*
 * Presents one service's rate and transit time as a bindable model built on BaseModel. Assigning
 * Rates pulls the rate zone and the net and list quote numbers out of the charges. Assigning
 * ServiceType fills SvcTypeAttribute from the enum's description, and assigning RateZone raises a
 * change notification. Because the RateZone setter writes back into Rates, Rates has to be
 * assigned before any zone value that starts with "0".
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Rating.BusinessObjects.Models;

using PriraVik.Desktop.Rating.Utilities;

using System.ComponentModel;

using BaseModel = PriraVik.Rating.BusinessObjects.Models.BaseModel;
namespace PriraVik.Desktop.Rating.Batches
{
    public class CustomChargeModel : BaseModel
    {
        private string _NetQuoteNumber;
        private string _ListQuoteNumber;
        private ServiceType _ServiceType;
        private string _SvcTypeAttribute;
        private string _TransitTimePretty;
        private TransitTimes _TransitTime;
        private Charges _Rates;
        private string _RateZone;

        /// <summary>
        /// Sets each field to a neutral value. ServiceType 0 skips the description lookup, and
        /// SvcTypeAttribute is then cleared explicitly afterwards.
        /// </summary>
        public CustomChargeModel()
        {
            TransitTime = null;
            RateZone = string.Empty;
            Rates = null;
            ServiceType = 0;
            TransitTimePretty = string.Empty;
            SvcTypeAttribute = string.Empty;
            NetQuoteNumber = string.Empty;
            ListQuoteNumber = string.Empty;

        }

        [Description("Net Quote Number")]
        public string NetQuoteNumber
        {
            get { return _NetQuoteNumber; }
            set
            {
                _NetQuoteNumber = value;
            }

        }
        [Description("List Quote Number")]
        public string ListQuoteNumber
        {
            get { return _ListQuoteNumber; }
            set
            {
                _ListQuoteNumber = value;
            }

        }
        [Description("Service Type")]
        public ServiceType ServiceType
        {
            get { return _ServiceType; }
            set
            {
                _ServiceType = value;
                // Zero skips the description lookup, so resetting the type to 0 leaves the
                // previous SvcTypeAttribute in place.
                if (value != 0)
                {
                    _SvcTypeAttribute = GetEnumDescription.EnumValue(value);
                }
            }
        }
        public string SvcTypeAttribute
        {
            get { return _SvcTypeAttribute; }
            set { _SvcTypeAttribute = value; }
        }
        [Description("Formatted Transit Time")]
        public string TransitTimePretty
        {
            get { return _TransitTimePretty; }
            set { _TransitTimePretty = value; }
        }
        [Description("Transit Time")]
        public TransitTimes TransitTime
        {
            get { return _TransitTime; }
            set
            {
                _TransitTime = value;
            }
        }
        [Description("Rates")]
        public Charges Rates
        {
            get { return _Rates; }
            set
            {
                _Rates = value;
                // Assigning null changes nothing else: the rate zone and quote numbers keep their
                // earlier values. A quote number is only replaced when its charge object exists,
                // so a missing net or list charge also keeps the old number.
                if (Rates != null)
                {
                    // Passing the zone through the RateZone setter can rewrite Rates.RateZone and
                    // raises the change notification.
                    RateZone = Rates.RateZone;
                    if (Rates.NetCharge != null)
                    {
                        NetQuoteNumber = Rates.NetCharge.QuoteNumber;
                    }
                    if (Rates.ListCharge != null)
                    {
                        ListQuoteNumber = Rates.ListCharge.QuoteNumber;
                    }

                }

            }
        }

        public string RateZone
        {
            get
            {
                return _RateZone;
            }
            set
            {
                // A leading "0" is stripped on Rates.RateZone itself, so "05" becomes "5".
                // A non-null value here requires Rates to be set already.
                _RateZone = value;
                // Only one character is removed, so "005" becomes "05" on Rates, while _RateZone
                // keeps the value exactly as given. The notification fires only for non-null
                // values.
                if (value != null)
                {
                    if (value.StartsWith("0"))
                    {
                        Rates.RateZone = value.Substring(1);
                    }
                    OnPropertyChanged("RateZone");
                }


            }
        }
    }
}
