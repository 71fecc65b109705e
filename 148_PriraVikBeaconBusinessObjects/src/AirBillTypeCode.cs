/*
 * Holds one air bill type entry: a code, its description, an optional database key and a selection
 * flag whose setter raises PropertyChanged so list views can follow it. Validate reports the first
 * failing rule as text, or an empty string when the entry is valid.
 */
using System;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable()]
    public class AirBillTypeCode
    {
        private Boolean _Selected;
        public String Description { get; set; }
        public String Code { get; set; }
        public Nullable<int> DatabaseID { get; set; }
        public Boolean Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        /// <summary>
        /// Read-only alias of Code, so it raises no change notice of its own.
        /// </summary>
        public string AirBillCode { get { return Code; } }

        public AirBillTypeCode()
        {
            this.Description = "";
            this.Code = "0";
            this.DatabaseID = null;
            this.Selected = false;
        }

       

        /// <summary>
        /// Checks Code before Description, so only the first failing rule is reported. The default
        /// Code "0" passes the code check.
        /// </summary>
        public String Validate()
        {
            if (Code.Trim() == "")
                return "Invalid code\n";
            else if (Description == null || Description.Trim() == "")
                return "Description can not be blank.";
            else
                return "";
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
