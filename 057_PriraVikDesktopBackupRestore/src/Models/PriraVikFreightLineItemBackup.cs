/*
 * Serializable backup record for one freight line item: handling unit and package counts,
 * dimensions, volume, weight, class and packaging enums, a description and a hazardous-materials
 * flag. The constructor gives every member except UniqueName and Name a starting value, so
 * Dimensions, Weight and ShipmentVolume are objects rather than null on a fresh instance.
 */
using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class PriraVikFreightLineItemBackup
    {
        public string UniqueName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable counts, but the constructor sets both to 0, so null appears only after an
        /// explicit assignment.
        /// </summary>
        public int? NumberOfHandlingUnits { get; set; }
        public BusinessObjects.Dimensions Dimensions { get; set; }
        public BusinessObjects.Volume ShipmentVolume { get; set; }
        public BusinessObjects.Enums.NMFCClassType NMFCClass { get; set; }
        public string NMFCItemNumber { get; set; }
        public BusinessObjects.Enums.PriraVikFreightPackageTypes Packaging { get; set; }
        public string Description { get; set; }
        public int? NumberOfPackages { get; set; }
        public BusinessObjects.Enums.PriraVikFreightGuarnteedServiceTypes GuaranteedServicesUpgrade { get; set; }
        public bool HazMatFlag { get; set; }
        public BusinessObjects.Weights Weight { get; set; }
        public PriraVikFreightLineItemBackup()
        {
            NumberOfHandlingUnits = 0;
            Dimensions = new BusinessObjects.Dimensions();
            Weight = new BusinessObjects.Weights();
            // Enum starting values used until a caller overwrites them: class AH50, BAG packaging
            // and no guaranteed upgrade.
            NMFCClass = BusinessObjects.Enums.NMFCClassType.AH50;
            NMFCItemNumber = "";
            Packaging = BusinessObjects.Enums.PriraVikFreightPackageTypes.BAG;
            Description = "";
            NumberOfPackages = 0;
            GuaranteedServicesUpgrade = BusinessObjects.Enums.PriraVikFreightGuarnteedServiceTypes.None;
            HazMatFlag = false;
            ShipmentVolume = new BusinessObjects.Volume();

        }
    }

}
