/*
 * Bindable row of rate results for one service type: list, net, multiweight and one-rate charges,
 * quote numbers, time in transit, messages and rate zone. Every setter writes its backing field
 * and then raises OnPropertyChanged with the property name, most of them deriving the name from
 * the running set_ accessor by stripping its first four characters. RateZone alone changes the
 * value it receives before storing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Rating.Models
{
	/// <summary>
	/// This class is the object for export information.
	/// </summary>
    public class RateAllExport : BaseModel
    {
        //member variables
		private decimal _ListCharge;
		private string _Messages;
		private decimal _MultiweightCharge;
		private decimal _NetCharge;
		private decimal _OneRateCharge;
		private ServiceType _ServiceType;
		private string _TimeInTransit;
        private string _ListQuoteNumber;
        private string _NetQuoteNumber;

		//constructor
        public RateAllExport()
            : base()
        {
            // Defaults are assigned through the setters, so each raises one notification and no
            // string property starts out null; RateZone receives an empty string, which has no
            // leading zero and is stored unchanged.
            ServiceType = ServiceType.NONE;
            TimeInTransit = String.Empty;
            // The 0.00M literals carry a scale of two, so these zero charges format as 0.00 rather
            // than 0.
            NetCharge = 0.00M;
            ListCharge = 0.00M;
            MultiweightCharge = 0.00M;
			OneRateCharge = 0.00M;
			Messages = String.Empty;
			RateZone = String.Empty;
            ListQuoteNumber = String.Empty;
            NetQuoteNumber = String.Empty;
        }

        //public members
        [Description("List QuoteNumber")]
        public String ListQuoteNumber
        {
            get { return _ListQuoteNumber; }
            set
            {
                _ListQuoteNumber = value;
                // GetCurrentMethod inside this setter returns set_ListQuoteNumber, so Substring(4)
                // yields "ListQuoteNumber".
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        [Description("Net QuoteNumber")]
        public String NetQuoteNumber
        {
            get { return _NetQuoteNumber; }
            set
            {
                _NetQuoteNumber = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

		[Description("Rate Zone")]
		private string _RateZone;
		public string RateZone
		{
			get { return _RateZone; }
			set
			{
				// A null assignment is ignored: the previous zone stays and no change notification
				// is raised.
				if (value != null)
				{
					// Only one leading zero is removed: "05" becomes "5", "005" becomes "05" and
					// "0" becomes an empty string.
					if (value.StartsWith("0"))
					{
						_RateZone = value.Substring(1);
					}
					else
					{
						_RateZone = value;
					}
					// The notification is raised after either branch stores a value, and never for
					// a null value.
					OnPropertyChanged("RateZone");
				}
			}
		}

		[Description("List Charge")]
		public decimal ListCharge
		{
			get { return _ListCharge; }
			set { _ListCharge = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		[Description("Messages")]
		public String Messages
		{
			get { return _Messages; }
			set { _Messages = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		[Description("Multiweight Charge")]
		public decimal MultiweightCharge
		{
			get { return _MultiweightCharge; }
			set
			{
				_MultiweightCharge = value;
				OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		[Description("Net Charge")]
		public decimal NetCharge
		{
			get { return _NetCharge; }
			set { _NetCharge = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

        /// <summary>
        /// Gets or sets the one rate_ amount.
        /// </summary>
        /// <value>The one rate_ amount.</value>
        [Description("One Rate Charge")]
        public decimal OneRateCharge
        {
            get { return _OneRateCharge; }
            set
            {
                _OneRateCharge = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

		[Description("Service Type")]
		public ServiceType ServiceType
		{
			get { return _ServiceType; }
			set { _ServiceType = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		[Description("Time in Transit")]
		public String TimeInTransit
		{
			get { return _TimeInTransit; }
			set { _TimeInTransit = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}
    }
}
