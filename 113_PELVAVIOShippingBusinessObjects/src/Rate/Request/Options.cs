using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    /// <summary>
    /// A wrapper so the XML has one options element holding repeated option elements.
    /// </summary>
    [Serializable]
    public class Options : BaseModel
    {
        #region Declarations
        
        /// <summary>
        /// A null list writes an empty options element if Options itself is set.
        /// </summary>
        private List<Option> _SvcOption;

        #endregion

        #region Constructors

        public Options() { }

        #endregion

        #region Properties

        /// <summary>
        /// an array of Option element holding optionCode element with a value that matched with codes specified under the product
        /// </summary>
        [XmlElement("option")]
        public List<Option> SvcOption
        {
            get { return this._SvcOption; }
            set { this._SvcOption = value; OnPropertyChanged("SvcOption"); }
        }

        #endregion
    }
}
