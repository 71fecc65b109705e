/*
 * Holds package length, width and height with a unit of measure and a divisor, and derives volume
 * and dimensional weight from them for data-bound views. Each dimension setter rounds to a whole
 * number, keeps null as null, and raises notices for both derived values as well as for itself. A
 * Divisor change also refreshes the derived values; a unit change does not, as neither derived
 * value uses the unit.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Beacon.BusinessObjects
{
    public class Dimensions : System.ComponentModel.INotifyPropertyChanged
    {
        private Double? _Length;
        private Double? _Width;
        private Double? _Height;
        /// <summary>
        /// DimensionalWeight divides the volume by this value; the constructor sets it to 166
        /// again.
        /// </summary>
        private Double _Divisor = 166;
        private DimensionMeasurementType _UnitOfMeasure;

        public Dimensions Clone()
        {
            Dimensions tmp = new Dimensions();
            tmp.Length = Length;
            tmp.Width = Width;
            tmp.Height = Height;
            tmp.Divisor = Divisor;
            // Copies the unit by parsing its name back into the enum, which gives the same value
            // as the original.
            tmp.UnitOfMeasure = (PriraVik.BusinessObjects.Enums.DimensionMeasurementType)Enum.Parse(typeof(PriraVik.BusinessObjects.Enums.DimensionMeasurementType), _UnitOfMeasure.ToString());
            return tmp;
        }

        
        [Description("Length")]
        public Double? Length
        {
            get
            {
                return _Length;
            }
            set
            {
                // Math.Round with no mode rounds halves to even: 2.5 becomes 2 and 3.5 becomes 4.
                if (value.HasValue)
                    _Length = Math.Round(value.Value, 0);
                else
                    _Length = null;
                FireAllChange();
                OnPropertyChanged("Length");
            }
        }

        [Description("Width")]
        public Double? Width
        {
            get
            {
                return _Width;
            }
            set
            {
                if (value.HasValue)
                {
                    _Width = Math.Round(value.Value, 0);
                }
                else
                    _Width = null;
                FireAllChange();
                OnPropertyChanged("Width");
            }
        }

        [Description("Height")]
        public Double? Height
        {
            get
            {
                return _Height;
            }
            set
            {
                if (value.HasValue)
                {
                    _Height = Math.Round(value.Value, 0);
                }
                else
                    _Height = null;
                FireAllChange();
                OnPropertyChanged("Height");
            }
        }

        [Description("Divisor (defaults to 166)")]
        public Double Divisor
        {
            get
            {
                return _Divisor;
            }
            set
            {
                _Divisor = value;
                OnPropertyChanged("Divisor");
                FireAllChange();
            }
        }

        [Description("Unit of Measure")]
        public DimensionMeasurementType UnitOfMeasure
        {
            get
            {
                return _UnitOfMeasure;
            }
            set
            {
                _UnitOfMeasure = value;
                OnPropertyChanged("UnitOfMeasure");
            }
        }

        [Description("Dimensional Volume")]
        public Double DimensionalVolume
        {
            get
            {
                // A missing dimension counts as 0, so the volume stays 0 until all three are set.
                // Example: 10, 12 and 8 give 960.
                Double l = 0, w = 0, h = 0;
                if (Length.HasValue)
                    l = Length.Value;
                if (Width.HasValue)
                    w = Width.Value;
                if (Height.HasValue)
                    h = Height.Value;
                return l * w * h;
            }
        }

        [Description("Dimensional Weight")]
        public Double DimensionalWeight
        {
            get
            {
                // Gives 0 when a set Length or Width is below 0.01, otherwise volume over Divisor.
                // Example: 10x12x8 over 166 gives 960 / 166, about 5.78. A Divisor of 0 yields
                // infinity, or NaN when the volume is also 0.
                if (Length < .01 && Length != null)
                    return 0;
                else if (Width < .01 && Width != null)
                    return 0;
                else if (Length < .01 && Length != null)
                    return 0;
                return DimensionalVolume / Divisor;
            }
        }

        /// <summary>
        /// The derived properties have no setters, so the dimension and Divisor setters call this
        /// to make bound views read them again.
        /// </summary>
        private void FireAllChange()
        {
            OnPropertyChanged("DimensionalWeight");
            OnPropertyChanged("DimensionalVolume");
        }

        /// <summary>
        /// Setting through the properties raises notices here, but no handler can be attached yet.
        /// </summary>
        public Dimensions()
        {
            Divisor = 166;
            Length = null;
            Width = null;
            Height = null;
            UnitOfMeasure = DimensionMeasurementType.INCH;
        }

        /// <summary>
        /// Writes length x width x height, then the unit, leaving a blank for a missing value.
        /// Example: "10x12x8 INCH", or "x12x INCH" when only the width is set.
        /// </summary>
        public override String ToString()
        {
            String l = "", w = "", h = "";
            if(Length.HasValue)
                l = Length.Value.ToString();
            if(Height.HasValue)
                h = Height.Value.ToString();
            if(Width.HasValue)
                w = Width.Value.ToString();
            return l + "x" + w + "x" + h + " " + UnitOfMeasure.ToString();
        }

       

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
