using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// Model for a Header or Footer section in a template
    /// </summary>
    [Serializable]
    public class HeaderFooter : Dimensions
    {
        #region Declarations

        /// <summary>
        /// Width and Height come from Dimensions and start at 0.
        /// </summary>
        private HeaderFooterType _HeaderFooterType;
        private List<TemplateElement> _Elements;

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor sets the dimensions first. Then the type and an empty list are set
        /// here.
        /// </summary>
        public HeaderFooter() 
        {
            this.HeaderFooterType = HeaderFooterType.None;
            this.Elements = new List<TemplateElement>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Header or Footer
        /// </summary>
        [XmlAttribute("HeaderFooterType")]
        public HeaderFooterType HeaderFooterType
        {
            get { return _HeaderFooterType; }
            set
            {
                this._HeaderFooterType = value;
                OnPropertyChanged("HeaderFooterType");
            }
        }

        /// <summary>
        /// List of elements on the Header or footer
        /// </summary>
        public List<TemplateElement> Elements
        {
            // Without an XmlArray attribute, the list serializes inside an Elements wrapper
            // element by default.
            get { return _Elements; }
            set
            {
                this._Elements = value;
                OnPropertyChanged("Elements");
            }
        }
        #endregion
    }
}
