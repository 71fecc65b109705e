/*
 * Insurance figures for a price check, written as insuranceValue and goodsValue elements under the
 * insurance element.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class InsuranceCoverage : BaseModel
    {
        #region Declarations

        /// <summary>
        /// Both amounts are strings, passed into the XML exactly as assigned with no parsing; a
        /// null value drops its element from the output.
        /// </summary>
        private string _InsValue;
        private string _GoodsValue;

        #endregion

        #region Constructors

        public InsuranceCoverage() { }

        #endregion

        #region Properties

        [XmlElement("insuranceValue")]
        public string InsValue
        {
            get { return this._InsValue; }
            set { this._InsValue = value; OnPropertyChanged("InsValue"); }
        }

        [XmlElement("goodsValue")]
        public string GoodsValue
        {
            get { return this._GoodsValue; }
            set { this._GoodsValue = value; OnPropertyChanged("GoodsValue"); }
        }

        #endregion
    }
}
