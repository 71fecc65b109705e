/*
 * Holds one rated service option for display: its service type, transit time, charges, and the
 * zone and quote numbers derived from those charges. Setting Rates copies the zone and the net and
 * list quote numbers out of the charges. Setting ServiceType fills SvcTypeAttribute from the
 * enum's description. The derived properties therefore reflect the last assignment made to either
 * side. Among the setters here, only RateZone calls OnPropertyChanged; the others just store their
 * value.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.EnumHelpers;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.RateValidation.Models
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
        /// RateZone is assigned an empty string while Rates is null; this works because the zone
        /// setter reaches into Rates only for values starting with "0".
        /// </summary>
        public CustomChargeModel() : base()
        {
            TransitTime = null;
            RateZone = string.Empty;
            Rates = null;
            ServiceType = ServiceType.NONE;
            TransitTimePretty = string.Empty;
            SvcTypeAttribute = string.Empty;
            NetQuoteNumber = string.Empty;
            ListQuoteNumber = string.Empty;
        }
        [System.ComponentModel.Description("Net Quote Number")]
        public string NetQuoteNumber
        {
            get { return _NetQuoteNumber; }
            set { _NetQuoteNumber = value; }
        }
        [System.ComponentModel.Description("List Quote Number")]
        public string ListQuoteNumber
        {
            get { return _ListQuoteNumber; }
            set { _ListQuoteNumber = value; }
        }

        [System.ComponentModel.Description("Service Type")]
        public ServiceType ServiceType
        {
            get { return _ServiceType; }
            set
            {
                _ServiceType = value;
                // Assigning NONE leaves SvcTypeAttribute at its previous text rather than clearing
                // it.
                if(value != ServiceType.NONE)
                {
                    _SvcTypeAttribute = EnumGetDescription.GetDescription(_ServiceType);
                }
            }
        }
        public string SvcTypeAttribute
        {
            get { return _SvcTypeAttribute; }
            set { _SvcTypeAttribute = value; }
        }
        [System.ComponentModel.Description("Formatted Transit Time")]
        public string TransitTimePretty
        {
            get { return _TransitTimePretty; }
            set { _TransitTimePretty = value; }
        }
        [System.ComponentModel.Description("Transit Time")]
        public TransitTimes TransitTime
        {
            get { return _TransitTime; }
            set { _TransitTime = value; }
        }
        [System.ComponentModel.Description("Rates")]
        public Charges Rates
        {
            get { return _Rates; }
            set
            {
                _Rates = value;
                if(Rates != null)
                {
                    // Assigning RateZone here re-enters its setter, which may rewrite
                    // Rates.RateZone. Quote numbers are copied only from charge parts that are
                    // present, so a null NetCharge leaves NetQuoteNumber unchanged.
                    RateZone = Rates.RateZone;
                    if(Rates.NetCharge!=null)
                        NetQuoteNumber = Rates.NetCharge.QuoteNumber;
                    if(Rates.ListCharge != null)
                        ListQuoteNumber = Rates.ListCharge.QuoteNumber;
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
                _RateZone = value;
                if(value != null)
                {
                    // A leading zero is stripped only from the copy written back into Rates: for
                    // "05" the model keeps "05" while Rates.RateZone becomes "5".
                    if(value.StartsWith("0"))
                    {
                        Rates.RateZone = value.Substring(1);
                    }
                    OnPropertyChanged("RateZone");
                }
            }
        }
    }
}
