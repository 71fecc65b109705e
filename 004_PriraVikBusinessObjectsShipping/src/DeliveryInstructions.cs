/*
 * Wraps free-text delivery instructions as a special service on SpecialServicesBaseObject, named
 * "DeliveryInstructions" to the base and enabled by default.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable()]
    public class DeliveryInstructions : SpecialServicesBaseObject, ICloneable
    {
        private string _Instructions;

        [FSMSTaggedFieldID("3021")]
        [Description("Instructions")]
        public string Instructions
        {
            get { return _Instructions; }
            set { _Instructions = value; }
        }

        //creates a copy of this object
        public DeliveryInstructions CloneObject()
        {
            // The new instance's constructor already sets IsEnabled to true, so copying IsEnabled
            // from this instance is what carries a disabled state into the clone.
            DeliveryInstructions S = new DeliveryInstructions();
            S.IsEnabled = this.IsEnabled;
            S.Instructions = this.Instructions;
            return S;
        }

        //implementation
        public object Clone()
        {
            return (this.CloneObject());
        }
        /// <summary>
        /// Constructor
        /// </summary>
        [Description("DeliveryInstructions")]
        public DeliveryInstructions()
            : base("DeliveryInstructions")
        {
            // Unlike DangerousGoods, this service starts enabled, with empty instructions.
            Instructions = "";
            IsEnabled = true;
        }
    } //class
}
