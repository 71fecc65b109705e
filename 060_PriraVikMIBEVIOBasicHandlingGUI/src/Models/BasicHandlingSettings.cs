// The basic handling charges the "Basic User Profile" screen edits
// (two charge slots per service group), as ProfileSettingsHandler reads and writes them.
using System.ComponentModel;
using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    /// <summary>
    /// How handling charges apply (HandlingChargeApplicationType) and, for each service group, two
    /// charges of a type and an amount.
    /// </summary>
    public class BasicHandlingSettings : BaseModel
    {
        private HandlingChargeApplicationType _HandlingChargeApplicationType;

        public HandlingChargeApplicationType HandlingChargeApplicationType
        {
            get { return _HandlingChargeApplicationType; }
            set { _HandlingChargeApplicationType = value; OnPropertyChanged("HandlingChargeApplicationType"); }
        }

        private HandlingChargeType _ExpressHandlingChargeType1 = HandlingChargeType.NONE;

        [Description("Express Handling Charge Type 1")]
        public HandlingChargeType ExpressHandlingChargeType1
        {
            get { return _ExpressHandlingChargeType1; }
            set { _ExpressHandlingChargeType1 = value; OnPropertyChanged("ExpressHandlingChargeType1"); }
        }

        private decimal _ExpressHandlingAmount1;

        [Description("Express Handling Amount 1")]
        public decimal ExpressHandlingAmount1
        {
            get { return _ExpressHandlingAmount1; }
            set { _ExpressHandlingAmount1 = value; OnPropertyChanged("ExpressHandlingAmount1"); }
        }

        private HandlingChargeType _ExpressHandlingChargeType2 = HandlingChargeType.NONE;

        [Description("Express Handling Charge Type 2")]
        public HandlingChargeType ExpressHandlingChargeType2
        {
            get { return _ExpressHandlingChargeType2; }
            set { _ExpressHandlingChargeType2 = value; OnPropertyChanged("ExpressHandlingChargeType2"); }
        }

        private decimal _ExpressHandlingAmount2;

        [Description("Express Handling Amount 2")]
        public decimal ExpressHandlingAmount2
        {
            get { return _ExpressHandlingAmount2; }
            set { _ExpressHandlingAmount2 = value; OnPropertyChanged("ExpressHandlingAmount2"); }
        }

        private HandlingChargeType _GroundHandlingChargeType1 = HandlingChargeType.NONE;

        [Description("Ground Handling Charge Type 1")]
        public HandlingChargeType GroundHandlingChargeType1
        {
            get { return _GroundHandlingChargeType1; }
            set { _GroundHandlingChargeType1 = value; OnPropertyChanged("GroundHandlingChargeType1"); }
        }

        private decimal _GroundHandlingAmount1;

        [Description("Ground Handling Amount 1")]
        public decimal GroundHandlingAmount1
        {
            get { return _GroundHandlingAmount1; }
            set { _GroundHandlingAmount1 = value; OnPropertyChanged("GroundHandlingAmount1"); }
        }

        private HandlingChargeType _GroundHandlingChargeType2 = HandlingChargeType.NONE;

        [Description("Ground Handling Charge Type 2")]
        public HandlingChargeType GroundHandlingChargeType2
        {
            get { return _GroundHandlingChargeType2; }
            set { _GroundHandlingChargeType2 = value; OnPropertyChanged("GroundHandlingChargeType2"); }
        }

        private decimal _GroundHandlingAmount2;

        [Description("Ground Handling Amount 2")]
        public decimal GroundHandlingAmount2
        {
            get { return _GroundHandlingAmount2; }
            set { _GroundHandlingAmount2 = value; OnPropertyChanged("GroundHandlingAmount2"); }
        }

        private HandlingChargeType _SPHandlingChargeType1 = HandlingChargeType.NONE;

        [Description("SmartPost Handling Charge Type 1")]
        public HandlingChargeType SPHandlingChargeType1
        {
            get { return _SPHandlingChargeType1; }
            set { _SPHandlingChargeType1 = value; OnPropertyChanged("SPHandlingChargeType1"); }
        }

        private decimal _SPHandlingAmount1;

        [Description("SmartPost Handling Amount 1")]
        public decimal SPHandlingAmount1
        {
            get { return _SPHandlingAmount1; }
            set { _SPHandlingAmount1 = value; OnPropertyChanged("SPHandlingAmount1"); }
        }

        private HandlingChargeType _SPHandlingChargeType2 = HandlingChargeType.NONE;

        [Description("SmartPost Handling Charge Type 2")]
        public HandlingChargeType SPHandlingChargeType2
        {
            get { return _SPHandlingChargeType2; }
            set { _SPHandlingChargeType2 = value; OnPropertyChanged("SPHandlingChargeType2"); }
        }

        private decimal _SPHandlingAmount2;

        [Description("SmartPost Handling Amount 2")]
        public decimal SPHandlingAmount2
        {
            get { return _SPHandlingAmount2; }
            set { _SPHandlingAmount2 = value; OnPropertyChanged("SPHandlingAmount2"); }
        }

        private HandlingChargeType _ExpressFrtHandlingChargeType1 = HandlingChargeType.NONE;

        [Description("Express Freight Handling Charge Type 1")]
        public HandlingChargeType ExpressFrtHandlingChargeType1
        {
            get { return _ExpressFrtHandlingChargeType1; }
            set { _ExpressFrtHandlingChargeType1 = value; OnPropertyChanged("ExpressFrtHandlingChargeType1"); }
        }

        private decimal _ExpressFrtHandlingAmount1;

        [Description("Express Freight Handling Amount 1")]
        public decimal ExpressFrtHandlingAmount1
        {
            get { return _ExpressFrtHandlingAmount1; }
            set { _ExpressFrtHandlingAmount1 = value; OnPropertyChanged("ExpressFrtHandlingAmount1"); }
        }

        private HandlingChargeType _ExpressFrtHandlingChargeType2 = HandlingChargeType.NONE;

        [Description("Express Freight Handling Charge Type 2")]
        public HandlingChargeType ExpressFrtHandlingChargeType2
        {
            get { return _ExpressFrtHandlingChargeType2; }
            set { _ExpressFrtHandlingChargeType2 = value; OnPropertyChanged("ExpressFrtHandlingChargeType2"); }
        }

        private decimal _ExpressFrtHandlingAmount2;

        [Description("Express Freight Handling Amount 2")]
        public decimal ExpressFrtHandlingAmount2
        {
            get { return _ExpressFrtHandlingAmount2; }
            set { _ExpressFrtHandlingAmount2 = value; OnPropertyChanged("ExpressFrtHandlingAmount2"); }
        }

        private HandlingChargeType _LTLHandlingChargeType1 = HandlingChargeType.NONE;

        [Description("LTL Freight Handling Charge Type 1")]
        public HandlingChargeType LTLHandlingChargeType1
        {
            get { return _LTLHandlingChargeType1; }
            set { _LTLHandlingChargeType1 = value; OnPropertyChanged("LTLHandlingChargeType1"); }
        }

        private decimal _LTLHandlingAmount1;

        [Description("LTL Freight Handling Amount 1")]
        public decimal LTLHandlingAmount1
        {
            get { return _LTLHandlingAmount1; }
            set { _LTLHandlingAmount1 = value; OnPropertyChanged("LTLHandlingAmount1"); }
        }

        private HandlingChargeType _LTLHandlingChargeType2 = HandlingChargeType.NONE;

        [Description("LTL Freight Handling Charge Type 2")]
        public HandlingChargeType LTLHandlingChargeType2
        {
            get { return _LTLHandlingChargeType2; }
            set { _LTLHandlingChargeType2 = value; OnPropertyChanged("LTLHandlingChargeType2"); }
        }

        private decimal _LTLHandlingAmount2;

        [Description("LTL Freight Handling Amount 2")]
        public decimal LTLHandlingAmount2
        {
            get { return _LTLHandlingAmount2; }
            set { _LTLHandlingAmount2 = value; OnPropertyChanged("LTLHandlingAmount2"); }
        }
    }
}
