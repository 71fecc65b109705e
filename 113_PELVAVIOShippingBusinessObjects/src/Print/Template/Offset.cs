using System;
using System.Xml.Serialization;

using PELVAVIO.Shipping;

using PELVAVIO.Shipping.BusinessObjects.Print.Template;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// Container item for PrintTemplate, contains the Offset settings for all configured templates
    /// Only one item is configured in any PrintTemplate config, but the items list can contain multiple
    /// </summary>
    [Serializable]
    public class Offset : BaseModel
    {
        /// <summary>
        /// Direction of the shift; the amounts below are stored as nullable so an absent XML
        /// attribute can stay absent.
        /// </summary>
        private OffsetType _OffsetType;
        private double? _OffsetY;
        private double? _OffsetX;

        /// <summary>
        /// Initializes a new instance of the <see cref="Offset" /> class.
        /// </summary>
        public Offset()
        {
            // The constructor sets only the type; both offset amounts stay unset, so
            // OffsetXSpecified and OffsetYSpecified are false until a value is assigned.
            OffsetType = OffsetType.None;
        }

        /// <summary>
        /// Gets or sets the type of the offset.
        /// </summary>
        /// <value>
        /// The type of the offset.
        /// </value>
        [XmlAttribute("OffsetType")]
        public OffsetType OffsetType
        {
            get => this._OffsetType;
            set
            {
                this._OffsetType = value;
                this.OnPropertyChanged(nameof(this.OffsetType));
            }
        }

        /// <summary>
        /// The y offset provides a method to shift all print contents up or left; A value of 1 is equal to 1 inch
        /// This setting for the amount of the shfit is globally configured, but the direction is indicated here in the offset type
        /// </summary>
        [XmlAttribute("YOffset")]
        public double OffsetY
        {
            // Reading this while no value has been set throws, so callers check OffsetYSpecified
            // first.
            get => this._OffsetY.Value;
            set
            {
                this._OffsetY = value;
                this.OnPropertyChanged(nameof(this.OffsetY));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [offset y specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [offset y specified]; otherwise, <c>false</c>.
        /// </value>
        public bool OffsetYSpecified => this._OffsetY.HasValue;

        /// <summary>
        /// The x offset provides a method to shift all print contents left or right; A value of 1 is equal to 1 inch
        /// This setting for the amount of the shfit is globally configured, but the direction is indicated here in the offset type
        /// </summary>
        [XmlAttribute("XOffset")]
        public double OffsetX
        {
            // Reading this while no value has been set throws, so callers check OffsetXSpecified
            // first.
            get => this._OffsetX.Value;
            set
            {
                this._OffsetX = value;
                this.OnPropertyChanged(nameof(this.OffsetX));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [offset x specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [offset x specified]; otherwise, <c>false</c>.
        /// </value>
        public bool OffsetXSpecified => this._OffsetX.HasValue;
    }
}
