using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    /// <summary>
    /// The service product being quoted. ServiceOptions is nested as its own options element.
    /// </summary>
    [Serializable]
    public class Product : BaseModel
    {
        #region Declarations

        private string _ID;
        private string _Division;
        private string _DocumentType;
        private Options _ServiceOptions;

        #endregion

        #region Constructors

        public Product() { }

        #endregion

        #region Properties
        
        [XmlElement("id")]
        public string ID
        {
            get { return this._ID; }
            set { this._ID=value; OnPropertyChanged("ID"); }
        }

        [XmlElement("division")]
        public string Division
        {
            get { return this._Division; }
            set { this._Division = value; OnPropertyChanged("Division"); }
        }

        /// <summary>
        /// The property DocumentType maps to the element type.
        /// </summary>
        [XmlElement("type")]
        public string DocumentType
        {
            get { return this._DocumentType; }
            set { this._DocumentType = value; OnPropertyChanged("DocumentType"); }
        }

        /// <summary>
        /// The options element is present with an array of option element holding optionCode with a value that matched with codes specified under the product in the array
        /// </summary>
        [XmlElement("options")]
        public Options ServiceOptions
        {
            // Null leaves out the options element entirely.
            get { return this._ServiceOptions; }
            set { this._ServiceOptions = value; OnPropertyChanged("ServiceOptions"); }
        }
       
        #endregion
    }
}
