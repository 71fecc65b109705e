using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// The start coordinates are always written to the XML, but Width and Height are written only
    /// after they have been set.
    /// </summary>
    [Serializable]
    [XmlType("Rectangle")]
    public class TemplateRectangle : BaseModel
    {
        private int _StartingPositionX;
        private int _StartingPositionY;
        private int? _Width;
        private int? _Height;

        /// <summary>
        /// Gets or sets the starting position x.
        /// </summary>
        /// <value>
        /// The starting position x.
        /// </value>
        [XmlAttribute("StartX")]
        public int StartingPositionX
        {
            get => this._StartingPositionX;
            set
            {
                this._StartingPositionX = value;
                this.OnPropertyChanged(nameof(this.StartingPositionX));
            }
        }

        /// <summary>
        /// Gets or sets the starting position y.
        /// </summary>
        /// <value>
        /// The starting position y.
        /// </value>
        [XmlAttribute("StartY")]
        public int StartingPositionY
        {
            get => this._StartingPositionY;
            set
            {
                this._StartingPositionY = value;
                this.OnPropertyChanged(nameof(this.StartingPositionY));
            }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [XmlAttribute("Width")]
        public int Width
        {
            // Reading this while unset throws; check WidthSpecified first.
            get => this._Width.Value;
            set
            {
                this._Width = value;
                this.OnPropertyChanged(nameof(this.Width));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [width specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [width specified]; otherwise, <c>false</c>.
        /// </value>
        public bool WidthSpecified => this._Width.HasValue;

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [XmlAttribute("Height")]
        public int Height
        {
            // Reading this while unset throws; check HeightSpecified first.
            get => this._Height.Value;
            set
            {
                this._Height = value;
                this.OnPropertyChanged(nameof(this.Height));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [height specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [height specified]; otherwise, <c>false</c>.
        /// </value>
        public bool HeightSpecified => this._Height.HasValue;
    }
}
