/*
 * Holds a shipment rate and its VAT charge, and exposes their sum as TotalShipmentRate.
 */
using System;

using BaseModel = PELVAVIO.Shipping.BusinessObjects.BaseModel;
namespace PELVAVIO.Shipping.GUI.Models
{
    public class Rates : BaseModel, ICloneable
    {
        private bool _Enabled;
        private decimal _ShipmentRate;
        private decimal _VATCharge;

        public bool Enabled { get { return _Enabled; } set { _Enabled = value; OnPropertyChanged("Enabled"); } }
        /// <summary>
        /// Both setters also raise TotalShipmentRate, because that value is recomputed on every
        /// read. For example, a rate of 10.50 with VAT of 2.10 gives 12.60.
        /// </summary>
        public decimal ShipmentRate { get { return _ShipmentRate; } set { _ShipmentRate = value; OnPropertyChanged("ShipmentRate"); OnPropertyChanged("TotalShipmentRate"); } }
        public decimal VATCharge { get { return _VATCharge; } set { _VATCharge = value; OnPropertyChanged("VATCharge"); OnPropertyChanged("TotalShipmentRate"); } }
        public decimal TotalShipmentRate { get { return _ShipmentRate + _VATCharge; } }
        /// <summary>
        /// Enabled is not set here, so it starts false.
        /// </summary>
        public Rates()
        {
            ShipmentRate = 0;
            VATCharge = 0;
        }
        public object Clone()
        {
            return this.CloneObject();
        }

        public Rates CloneObject()
        {
            Rates p = new Rates();
            p.Enabled = Enabled;
            p.ShipmentRate = ShipmentRate;
            p.VATCharge = VATCharge;
            return p;
        }
    }
}
