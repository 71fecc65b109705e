/*
 * Holds per-package service options: a declared value, a dangerous goods category, and dry-ice and
 * non-standard-packaging flags. Each setter stores the value and then raises a change notification
 * named after the property, taken from the setter's reflected name.
 */
using PriraVik.Rating.BusinessObjects.Enums;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    public class PackageLevelSpecialServicesLite : BaseModel
    {
        private decimal _DeclaredValueAmount;
        private DangerousGoodsType _DangerousGoodsType;
        private bool _IsDryIce;
        private bool _IsNonStandardPackaging;

        /// <summary>
        /// Sets the declared value to 0, DangerousGoodsType to None and both flags to false through
        /// the setters, so four notifications fire while the object is built.
        /// </summary>
        public PackageLevelSpecialServicesLite()
        {
            DeclaredValueAmount = 0;
            // DangerousGoodsType.None resolves to the enum member even though a property has the
            // same name. C# lets a member access bind to the type when a property and its type
            // share a name.
            DangerousGoodsType = DangerousGoodsType.None;
            IsDryIce = false;
            IsNonStandardPackaging = false;
        }

        /// <summary>
        /// Declared Value Amount
        /// </summary>
        [Description("Declared Value Amount")]
        public decimal DeclaredValueAmount
        {
            get { return this._DeclaredValueAmount; }
            // Substring(4) turns the accessor name "set_DeclaredValueAmount" into
            // "DeclaredValueAmount".
            set { this._DeclaredValueAmount = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Dangerous Goods Details
        /// </summary>
        [Description("Dangerous Goods Type")]
        public DangerousGoodsType DangerousGoodsType
        {
            get { return this._DangerousGoodsType; }
            set { this._DangerousGoodsType = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Flag to indicate if the shipment has dry ice
        /// </summary>
        [Description("Dry Ice Flag")]
        public bool IsDryIce
        {
            get { return this._IsDryIce; }
            set { this._IsDryIce = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Flag to indicate if the shipment has non standard packaging or not
        /// </summary>
        [Description("Non-Standard Packaging Flag")]
        public bool IsNonStandardPackaging
        {
            get { return this._IsNonStandardPackaging; }
            set { this._IsNonStandardPackaging = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
    }
}
