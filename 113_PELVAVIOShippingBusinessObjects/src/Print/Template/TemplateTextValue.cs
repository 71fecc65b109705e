using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// One text entry of an element. Value becomes the element's inner text, and TextType and
    /// DateStringFormat are attributes.
    /// </summary>
    [Serializable]
    [XmlType("TextValue")]
    public class TemplateTextValue : BaseModel
    {
        private string _Value;
        private TextType _TextType;
        /// <summary>
        /// Null means no date format: DateStringFormatSpecified is false and the attribute is left
        /// out.
        /// </summary>
        private string _DateStringFormat;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [XmlText]
        public string Value
        {
            get => this._Value;
            set
            {
                this._Value = value;
                this.OnPropertyChanged(nameof(this.Value));
            }
        }

        /// <summary>
        /// Gets or sets the type of the text.
        /// </summary>
        /// <value>
        /// The type of the text.
        /// </value>
        [XmlAttribute("TextType")]
        public TextType TextType
        {
            get => this._TextType;
            set
            {
                this._TextType = value;
                this.OnPropertyChanged(nameof(this.TextType));
            }
        }

        /// <summary>
        /// Gets or sets the date string format.
        /// </summary>
        /// <value>
        /// The date string format.
        /// </value>
        [XmlAttribute("DateStringFormat")]
        public string DateStringFormat
        {
            get => this._DateStringFormat;
            set
            {
                this._DateStringFormat = value;
                this.OnPropertyChanged(nameof(this.DateStringFormat));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [date string format specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [date string format specified]; otherwise, <c>false</c>.
        /// </value>
        public bool DateStringFormatSpecified => this._DateStringFormat != null;
    }
}
