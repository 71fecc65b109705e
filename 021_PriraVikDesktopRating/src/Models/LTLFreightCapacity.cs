/*
 * Bindable model of one LTL handling unit's identifiers, dimensions, weight and measurement type,
 * built on BaseModel. Each property setter stores its value in a backing field and then calls
 * OnPropertyChanged with the property's own name, so listeners are told only after the new value
 * is visible. The Description attributes attach a readable label to each property that
 * reflection-based code can read.
 */
using System.ComponentModel;

using System;

namespace PriraVik.Desktop.Rating.Models
{
	/// <summary>
	/// This class is the object for displaying the LTL Capacity.
	/// </summary>
    public class LTLFreightCapacity : BaseModel
    {
        //member variables
        private int _HandlingUnitID;
        private int _MatchPalletID;
        private int _Length;
        private int _Width;
        private int _Height;
        private PriraVik.BusinessObjects.Shipping.DimensionMeasurementType _MeasurementType;
        private int _Weight;

        //constructor
        public LTLFreightCapacity()
        {
            // The constructor goes through the setters rather than the fields, so every property
            // raises a change notification once during construction even though the values are
            // already zero by default.
            HandlingUnitID = 0;
            MatchPalletID = 0;
            Length = 0;
            Width = 0;
            Height = 0;
            Weight = 0;
            // The literal 0 converts implicitly to the enum, giving whichever
            // DimensionMeasurementType member has the value zero, or an unnamed zero value if none
            // does.
            MeasurementType = 0;
        }

        //public members
        [Description("Handling Unit ID")]
        public int HandlingUnitID 
        {
            get { return _HandlingUnitID; }
            set 
            { 
                _HandlingUnitID = value;
                // Inside a setter the current method is the accessor set_HandlingUnitID, so
                // Substring(4) removes "set_" and passes "HandlingUnitID"; the other setters below
                // use the same pattern, and renaming a property keeps its notification name
                // correct without editing a string.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        [Description("Match Pallet ID")]
        public int MatchPalletID
        {
            get { return _MatchPalletID; }
            set 
            { 
                _MatchPalletID = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        [Description("Length")]
        public int Length
        {
            get { return _Length; }
            set 
            {
                _Length = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        [Description("Width")]
        public int Width
        {
            get { return _Width; }
            set 
            {
                _Width = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        [Description("Height")]
        public int Height
        {
            get { return _Height; }
            set 
            { 
                _Height = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        [Description("Dimension Measurement Type")]
        public PriraVik.BusinessObjects.Shipping.DimensionMeasurementType MeasurementType
        {
            get { return _MeasurementType; }
            set 
            {
                _MeasurementType = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        [Description("Weight")]
        public int Weight
        {
            get { return _Weight; }
            set
            {
                _Weight = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
    }
}
