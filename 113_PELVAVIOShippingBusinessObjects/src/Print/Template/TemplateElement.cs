using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// A single printable element. It inherits the start position and the optional size from
    /// TemplateRectangle, and its XML element name is Element.
    /// </summary>
    [Serializable]
    [XmlType("Element")]
    public class TemplateElement : TemplateRectangle
    {
        private List<TemplateTextValue> _Values;
        private List<Point> _Points;
        private TemplateRectangle _Rectangle;
        private ElementType _ElementType;
        private string _Name;
        /// <summary>
        /// The optional attributes use nullable fields, and each has a matching *Specified flag, so
        /// an attribute is written only after it has been set.
        /// </summary>
        private ActionType? _ActionType;
        private TemplateFontType? _Font;
        private bool? _PrintReversed;
        private string _RegionName;
        private RotationType? _RotationType;
        private int? _EndingPositionX;
        private int? _EndingPositionY;
        private int? _MaxLength;

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        public List<TemplateTextValue> Values
        {
            get => this._Values;
            set
            {
                this._Values = value;
                this.OnPropertyChanged(nameof(this.Values));
            }
        }

        /// <summary>
        /// Gets or sets the points.
        /// </summary>
        /// <value>
        /// The points.
        /// </value>
        public List<Point> Points
        {
            get => this._Points;
            set
            {
                this._Points = value;
                this.OnPropertyChanged(nameof(this.Points));
            }
        }

        /// <summary>
        /// Gets or sets the rectangle.
        /// </summary>
        /// <value>
        /// The rectangle.
        /// </value>
        public TemplateRectangle Rectangle
        {
            get => this._Rectangle;
            set
            {
                this._Rectangle = value;
                this.OnPropertyChanged(nameof(this.Rectangle));
            }
        }

        /// <summary>
        /// Gets or sets the type of the element.
        /// </summary>
        /// <value>
        /// The type of the element.
        /// </value>
        [XmlAttribute("ElementType")]
        public ElementType ElementType
        {
            get => this._ElementType;
            set
            {
                this._ElementType = value;
                this.OnPropertyChanged(nameof(this.ElementType));
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("Name")]
        public string Name
        {
            get => this._Name;
            set
            {
                this._Name = value;
                this.OnPropertyChanged(nameof(this.Name));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [name specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [name specified]; otherwise, <c>false</c>.
        /// </value>
        public bool NameSpecified => this._Name != null;

        /// <summary>
        /// Gets or sets the type of the action.
        /// </summary>
        /// <value>
        /// The type of the action.
        /// </value>
        [XmlAttribute("ActionType")]
        public ActionType ActionType
        {
            // Reading this while unset throws; check ActionTypeSpecified first. The same rule
            // applies to Font, PrintReversed, RotationType, EndX, EndY and MaxLength.
            get => this._ActionType.Value;
            set
            {
                this._ActionType = value;
                this.OnPropertyChanged(nameof(this.ActionType));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [action type specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [action type specified]; otherwise, <c>false</c>.
        /// </value>
        public bool ActionTypeSpecified => this._ActionType.HasValue;

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>
        /// The font.
        /// </value>
        [XmlAttribute("Font")]
        public TemplateFontType Font
        {
            // Reading this while unset throws; check FontSpecified before using it.
            get => this._Font.Value;
            set
            {
                this._Font = value;
                this.OnPropertyChanged(nameof(this.Font));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [font specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [font specified]; otherwise, <c>false</c>.
        /// </value>
        public bool FontSpecified => this._Font.HasValue;

        /// <summary>
        /// Gets or sets a value indicating whether [print reversed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [print reversed]; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("PrintReversed")]
        public bool PrintReversed
        {
            get => this._PrintReversed.Value;
            set
            {
                this._PrintReversed = value;
                this.OnPropertyChanged(nameof(this.PrintReversed));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [print reversed specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [print reversed specified]; otherwise, <c>false</c>.
        /// </value>
        public bool PrintReversedSpecified => this._PrintReversed.HasValue;

        /// <summary>
        /// Gets or sets the name of the region.
        /// </summary>
        /// <value>
        /// The name of the region.
        /// </value>
        [XmlAttribute("RegionName")]
        public string RegionName
        {
            // This has no Specified flag, so a null value is simply omitted by the serializer and
            // any value is written.
            get => this._RegionName;
            set
            {
                this._RegionName = value;
                this.OnPropertyChanged(nameof(this.RegionName));
            }
        }

        /// <summary>
        /// Gets or sets the type of the rotation.
        /// </summary>
        /// <value>
        /// The type of the rotation.
        /// </value>
        [XmlAttribute("RotationType")]
        public RotationType RotationType
        {
            // Reading this while unset throws; check RotationTypeSpecified before converting it to
            // degrees.
            get => this._RotationType.Value;
            set
            {
                this._RotationType = value;
                this.OnPropertyChanged(nameof(this.RotationType));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [rotation type specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [rotation type specified]; otherwise, <c>false</c>.
        /// </value>
        public bool RotationTypeSpecified => this._RotationType.HasValue;

        /// <summary>
        /// Gets or sets the ending position x.
        /// </summary>
        /// <value>
        /// The ending position x.
        /// </value>
        [XmlAttribute("EndX")]
        public int EndingPositionX
        {
            // The end coordinates are optional and independent, so either one may be set without
            // the other.
            get => this._EndingPositionX.Value;
            set
            {
                this._EndingPositionX = value;
                this.OnPropertyChanged(nameof(this.EndingPositionX));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ending position x specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [ending position x specified]; otherwise, <c>false</c>.
        /// </value>
        public bool EndingPositionXSpecified => this._EndingPositionX.HasValue;

        /// <summary>
        /// Gets or sets the ending position y.
        /// </summary>
        /// <value>
        /// The ending position y.
        /// </value>
        [XmlAttribute("EndY")]
        public int EndingPositionY
        {
            get => this._EndingPositionY.Value;
            set
            {
                this._EndingPositionY = value;
                this.OnPropertyChanged(nameof(this.EndingPositionY));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ending position y specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [ending position y specified]; otherwise, <c>false</c>.
        /// </value>
        public bool EndingPositionYSpecified => this._EndingPositionY.HasValue;

        /// <summary>
        /// Gets or sets the length of the maximum.
        /// </summary>
        /// <value>
        /// The length of the maximum.
        /// </value>
        [XmlAttribute("MaxLength")]
        public int MaxLength
        {
            // Reading this while unset throws; check MaxLengthSpecified before using it.
            get => this._MaxLength.Value;
            set
            {
                this._MaxLength = value;
                this.OnPropertyChanged(nameof(this.MaxLength));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [maximum length specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [maximum length specified]; otherwise, <c>false</c>.
        /// </value>
        public bool MaxLengthSpecified => this._MaxLength.HasValue;
    }
}
