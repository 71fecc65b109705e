/*
 * One service option code for a product, written as an optionCode element; Options holds a list of
 * these as repeated option elements.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    /// <summary>
    /// It will be an array
    /// </summary>
    [Serializable]
    public class Option : BaseModel
    {
        #region Declarations
        
        private string _OptionCode;

        #endregion

        #region Constructors

        public Option() { }

        #endregion

        #region Properties

        [XmlElement("optionCode")]
        public string OptionCode
        {
            get { return this._OptionCode; }
            set { this._OptionCode = value; OnPropertyChanged("OptionCode"); }
        }

        #endregion
    }
}
