using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// Model for a Copy section in a template
    /// </summary>
    [Serializable]
    public class Copy : BaseModel
    {
        #region Declarations

        /// <summary>
        /// Index starts at 0 and is written as an XML attribute.
        /// </summary>
        private int _Index;
        private List<TemplateElement> _Elements;

        #endregion

        #region Constructors

        public Copy() 
        {
            this.Index = 0;
            // An empty list, so callers can add elements without a null check.
            this.Elements = new List<TemplateElement>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Index number of the copy
        /// </summary>
        [XmlAttribute("Index")]
        public int Index
        {
            get { return _Index; }
            set
            {
                this._Index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// List of elements on this particular print of the document
        /// </summary>
        public List<TemplateElement> Elements
        {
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
