/*
 * Holds an optional weight amount with its unit and raises PropertyChanged from each setter.
 * ToString shows a missing amount as zero, and Clone builds an independent copy.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable]
    public class Weight : INotifyPropertyChanged
    {
        private double? _Amount;
        private WeightType _UnitOfMeasure;

        /// <summary>
        /// The copy starts with no PropertyChanged handlers, since only the two values are carried
        /// over.
        /// </summary>
        public Weight Clone()
        {
            var wt = new Weight();
            wt.Amount = Amount;
            // Turning the unit into its name and parsing it back yields the same unit; a value
            // without a name round-trips through its digits.
            wt.UnitOfMeasure = (WeightType)Enum.Parse(typeof(WeightType), _UnitOfMeasure.ToString());
            return wt;
        }

        [Description("Amount")]
        public double? Amount
        {
            get { return _Amount; }
            set
            {
                _Amount = value;
                OnPropertyChanged("Amount");
            }

        }


        [Description("Unit Of Measure")]
        public WeightType UnitOfMeasure
        {
            get { return _UnitOfMeasure; }
            set
            {
                _UnitOfMeasure = value;
                OnPropertyChanged("UnitOfMeasure");
            }

        }


        public Weight()
        {
            // Null marks an unknown amount; the unit defaults to pounds.
            Amount = null;
            UnitOfMeasure = WeightType.LB;

        }


        public override string ToString()
        {
            // An amount of 2.5 in pounds gives "2.5 LB", and a null amount gives "0 LB".
            if (Amount != null) return (Amount.Value).ToString() + " " + UnitOfMeasure.ToString();
            return "0 " + UnitOfMeasure.ToString();
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
