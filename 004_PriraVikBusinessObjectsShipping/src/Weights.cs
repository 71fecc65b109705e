/*
 * Holds a weight value with its unit, using pounds when no unit is given. It has two text forms.
 * WeightString uses the default number format with a space before the unit. ToString fixes two
 * decimals and adds no space. CloneObject copies both values into a new instance.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Holds weight information.
    /// </summary>
    [Serializable]
    public class Weights : ICloneable
    {
        #region Variables

        private double _Weight;
        private WeightType _Units;

        #endregion

        #region Properties

        [System.ComponentModel.Description("Weight")]
        public double Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }

        [System.ComponentModel.Description("Units")]
        public WeightType Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

        #endregion

        #region CloneObject()
        public Weights CloneObject()
        {
            Weights returnValue = new Weights();
            returnValue.Weight = this.Weight;
            returnValue.Units = this.Units;
            return returnValue;
        }
        #endregion

        #region Clone()
        public object Clone()
        {
            return CloneObject();
        }
        #endregion

        public string WeightString
        {
            get
            {
                try
                {
                    // Example: new Weights(2.5) gives "2.5 LBS". The number follows the current
                    // culture's format.
                    return (Weight.ToString() + " " + Units.ToString());
                }
                catch (Exception)
                {
                    return "0";
                }
            }
        }

        #region Constructors
        public Weights()
        {
            // A new instance starts at zero pounds.
            this.Weight = 0;
            this.Units = WeightType.LBS;
        }

        public Weights(double dblWeight)
        {
            this.Weight = dblWeight;
            this.Units = WeightType.LBS;
        }

        public Weights(double dblWeight, WeightType u)
        {
            this.Weight = dblWeight;
            this.Units = u;
        }
        #endregion

        public override string ToString()
        {
            // Example: new Weights(2.5) gives "2.50LBS", and a zero weight gives "0.00LBS".
            return Weight.ToString("0.00") + Units;
        }
    }
}
