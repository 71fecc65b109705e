/*
 * Bindable row holding the service type, time in transit, messages and rate zone for one service,
 * without any charge fields. Each setter stores the value and then raises OnPropertyChanged with
 * the property name written as a literal string, which must be edited by hand if a property is
 * renamed.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Rating.Models
{
    public class RateAllExportTransit : BaseModel
    {

		//member variables;
		private ServiceType _ServiceType;
		private String _TimeInTransit;
		private String _Messages;

        //constructor
        public RateAllExportTransit()
            : base()
        {
            // Assigning through the setters leaves no string property null and raises one
            // notification for each property.
            ServiceType = ServiceType.NONE;
            TimeInTransit = String.Empty;
            Messages = String.Empty;
            RateZone = String.Empty;
        }

        //public members
        [Description("Service Type")]
		public ServiceType ServiceType
		{
			get { return _ServiceType; }
			set { _ServiceType = value; OnPropertyChanged("ServiceType"); }
		}

		[Description("Time in Transit")]
		public String TimeInTransit
		{
			get { return _TimeInTransit; }
			set { _TimeInTransit = value; OnPropertyChanged("TimeInTransit"); }
		}

		[Description("Messages")]
		public String Messages
		{
			get { return _Messages; }
			set { _Messages = value; OnPropertyChanged("Messages"); }
		}
        
        [Description("Rate Zone")]
        private string _RateZone;
        public string RateZone
        {
            get { return _RateZone; }
            set
            {
                if (value != null)
                {
                    // As in RateAllExport, one leading zero is dropped ("07" becomes "7") and null
                    // assignments are ignored without any notification.
                    if (value.StartsWith("0"))
                    {
                        _RateZone = value.Substring(1);
                    }
                    else
                    {
                        _RateZone = value;
                    }
                    OnPropertyChanged("RateZone");
                }
            }
        }
    }
}
