using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A stored freight (LTL) line item: handling units, size, weight, volume and NMFC class.
    /// </summary>
    [Serializable]
    public class PriraVikFreightLineItem
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("Name")]
        [RequiredField]
        public string Name { get; set; }

        [Description("Description")]
        public string Description { get; set; }

        [Description("Number Of Handling Units")]
        public int? NumberOfHandlingUnits { get; set; }

        [Description("Number Of Packages")]
        public int? NumberOfPackages { get; set; }

        [Description("Packaging")]
        public PriraVikFreightPackageTypes Packaging { get; set; }

        [Description("Dimensions")]
        public Dimensions Dimensions { get; set; }

        [Description("Weight")]
        public Weights Weight { get; set; }

        [Description("Shipment Volume")]
        public Volume ShipmentVolume { get; set; }

        [Description("NMFC Class")]
        public NMFCClassType NMFCClass { get; set; }

        [Description("NMFC Item Number")]
        public string NMFCItemNumber { get; set; }

        [Description("Guaranteed Services Upgrade")]
        public PriraVikFreightGuarnteedServiceTypes GuaranteedServicesUpgrade { get; set; }

        [Description("Hazardous Materials")]
        public bool HazMatFlag { get; set; }

        public PriraVikFreightLineItem()
        {
            Name = "";
            Description = "";
            NumberOfHandlingUnits = 0;
            NumberOfPackages = 0;
            Packaging = PriraVikFreightPackageTypes.NONE;
            Dimensions = new Dimensions();
            Weight = new Weights();
            ShipmentVolume = new Volume();
            NMFCClass = NMFCClassType.NONE;
            NMFCItemNumber = "";
            GuaranteedServicesUpgrade = PriraVikFreightGuarnteedServiceTypes.NONE;
            HazMatFlag = false;
        }

        /// <summary>
        /// The required Name (1 to 40, as the line item table stores it). Returns the errors, empty when valid.
        /// </summary>
        public string Validate()
        {
            string errors = "";
            Strings.ValidateString(Name, 1, 40, ref errors, "Name");
            return errors;
        }
    }
}
