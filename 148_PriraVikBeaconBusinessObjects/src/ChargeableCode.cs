/*
 * Holds one chargeable code: a number, a description, an optional database key and a selection
 * flag that notifies bound views through INotifyPropertyChanged. Clone copies each field into a
 * new instance, and Validate reports the first failing rule or an empty string.
 */
using System;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable()]
    public class ChargeableCode : System.ComponentModel.INotifyPropertyChanged
    {
        private Boolean _Selected;
        public String Description { get; set; }
        public int Number { get; set; }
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
        /// The copy gets no PropertyChanged handlers from the original, so setting Selected on it
        /// notifies nobody until a view subscribes.
        /// </summary>
        public ChargeableCode Clone()
        {
            ChargeableCode cc = new ChargeableCode();
            cc.Description = Description;
            cc.Number = Number;
            cc.DatabaseID = DatabaseID;
            cc.Selected = Selected;
            return cc;
        }
        public ChargeableCode() {
            Description = "";
            Number = 0;
            DatabaseID = null;
            Selected = false;
        }

        /// <summary>
        /// Number must be at least 1, so the constructor's default of 0 fails. Description is
        /// checked only once Number passes.
        /// </summary>
        public String Validate() {
            if (Number < 1)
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
