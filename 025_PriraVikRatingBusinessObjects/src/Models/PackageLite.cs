/*
 * Describes one rated package line: count, weight with its unit, dimensions, a length in feet and
 * package-level special services. The constructor produces a ready package of one piece, zero
 * weight, inch dimensions and pound weight, with its own PackageLevelSpecialServicesLite. Every
 * setter raises a change notification after storing its value. Length and Weight name themselves
 * with nameof; the others use the setter's reflected name.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;
using System;
using System.Reflection;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Class to store line items in LTL Shipment
    /// </summary>
    public class PackageLite : BaseModel
    {
        private int _Length;
        private int _NumberOfPackages;
        private double _Weight;
        /// <summary>
        /// Dimensions here is the alias declared above for
        /// PriraVik.BusinessObjects.Shipping.Dimensions, so the name means that type whatever the
        /// other using directives bring in.
        /// </summary>
        private Dimensions _Dimensions;
        private WeightType _WeightType;
        private PackageLevelSpecialServicesLite _SpecialServices;

        public PackageLite()
        {
            NumberOfPackages = 1;
            Weight = 0;
            // MeasurementType is set in the initializer before the object reaches the setter, so
            // the notification for Dimensions fires with inches already in place.
            Dimensions = new Dimensions
            {
                MeasurementType = DimensionMeasurementType.IN
            };
            WeightType = WeightType.LBS;
            SpecialServices = new PackageLevelSpecialServicesLite();
            // Length is assigned last and stays 0. The rate request model, by contrast, starts its
            // own length at -1.
            Length = 0;
        }

        /// <summary>
        /// Freight Spot Quote Length of space needed in FT
        /// </summary>
        [System.ComponentModel.Description("Freight Spot Quote Length of space needed in FT")]
        public int Length
        {
            get { return this._Length; }
            set { this._Length = value; OnPropertyChanged(nameof(Length)); }
        }


        /// <summary>
        /// Number of Packages
        /// </summary>
        [System.ComponentModel.Description("Number of Packages")]
        public int NumberOfPackages
        {
            get { return this._NumberOfPackages; }
            set { this._NumberOfPackages = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Package Weight
        /// </summary>
        [RequiredField]
        public double Weight
        {
            // Weight is a double whose unit is given by WeightType; the constructor pairs 0 with
            // WeightType.LBS.
            get { return this._Weight; }
            set { this._Weight = value; OnPropertyChanged(nameof(Weight)); }
        }

        /// <summary>
        /// Dimensions
        /// </summary>
        [System.ComponentModel.Description("Dimensions")]
        public Dimensions Dimensions
        {
            get { return this._Dimensions; }
            set { this._Dimensions = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Weight Type
        /// </summary>
        [System.ComponentModel.Description("Weight Type")]
        public WeightType WeightType
        {
            get { return this._WeightType; }
            set { this._WeightType = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Special Services
        /// </summary>
        [System.ComponentModel.Description("Special Services")]
        public PackageLevelSpecialServicesLite SpecialServices
        {
            get { return this._SpecialServices; }
            set { this._SpecialServices = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
    }
}
