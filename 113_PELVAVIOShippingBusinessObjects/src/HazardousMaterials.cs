/*
 * Groups a shipment's hazardous materials choices: the hazardous type, a lithium battery category
 * and a nested DryIce service, plus an Enabled flag set on its own. AppliedSpecialServices turns
 * the chosen types into SpecialServiceTypes values. PropertyNotification passes change events down
 * into the DryIce object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class HazardousMaterials : BaseModel, ICloneable
    {
        private bool _Enabled;
        private DryIce _DryIce;
        private Enums.HazardousSpecialServiceTypes _HazardousType;
        private Enums.LithiumBatteryCategories _BatteryType;

        /// <summary>
        /// Starts as the general hazardous type with no battery category and a new DryIce, so
        /// DryIce is non-null after construction.
        /// </summary>
        public HazardousMaterials()
        {
            HazardousType = Enums.HazardousSpecialServiceTypes.PELVAVIO_HAZARDOUS_MATERIALS;
            LithiumBatteryType = Enums.LithiumBatteryCategories.NONE;
            this.DryIce = new DryIce();
        }

        public List<Enums.SpecialServiceTypes> AppliedSpecialServices
        {
            get
            {
                List<Enums.SpecialServiceTypes> services = new List<Enums.SpecialServiceTypes>();

                // Example: HazardousType PELVAVIO_LITHIUM_BATTERY with a battery category adds
                // PELVAVIO_LITHIUM_BATTERY here, and the parse below adds it again; Distinct then
                // leaves one entry.
                if (this.HazardousType == PELVAVIO.Shipping.BusinessObjects.Enums.HazardousSpecialServiceTypes.PELVAVIO_LITHIUM_BATTERY && this.LithiumBatteryType != PELVAVIO.Shipping.BusinessObjects.Enums.LithiumBatteryCategories.NONE)
                    services.Add(PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_LITHIUM_BATTERY);

                // Maps by name, so every non-NONE HazardousSpecialServiceTypes name must also
                // exist in SpecialServiceTypes, or Enum.Parse throws. With type NONE, neither
                // check adds anything and the list is empty.
                if (this.HazardousType != PELVAVIO.Shipping.BusinessObjects.Enums.HazardousSpecialServiceTypes.NONE)
                    services.Add((PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes)System.Enum.Parse(typeof(PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes), this.HazardousType.ToString()));

                services = services.Distinct().ToList();
                return services;
            }
        }
        public object Clone()
        {
            return this.CloneObject();
        }

        public HazardousMaterials CloneObject()
        {
            return (HazardousMaterials)ReflectionCopy.DeepCopy(this);
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Raises DryIce, then asks DryIce to raise its Enabled and Weight notifications. The null
        /// check covers a DryIce that was set to null.
        /// </summary>
        public void PropertyNotification()
        {
            OnPropertyChanged("DryIce");
            if (this.DryIce != null) this.DryIce.PropertyNotification();
        }

        public DryIce DryIce
        {
            get { return _DryIce; }
            set
            {
                _DryIce = value;
                OnPropertyChanged("DryIce");
            }
        }

        public Enums.HazardousSpecialServiceTypes HazardousType
        {
            get { return _HazardousType; }
            set
            {
                _HazardousType = value;
                OnPropertyChanged("HazardousType");
                // LithiumBattery is computed from HazardousType, so its notification is raised
                // here whenever the type changes.
                OnPropertyChanged("LithiumBattery");
            }
        }

        public bool LithiumBattery
        {
            get
            {
                if (this.HazardousType == PELVAVIO.Shipping.BusinessObjects.Enums.HazardousSpecialServiceTypes.PELVAVIO_LITHIUM_BATTERY)
                    return true;

                return false;
            }
        }

        public Enums.LithiumBatteryCategories LithiumBatteryType
        {
            get { return _BatteryType; }
            set { 
                _BatteryType = value;
                OnPropertyChanged("LithiumBatteryType");
            }
        }
    }

}
