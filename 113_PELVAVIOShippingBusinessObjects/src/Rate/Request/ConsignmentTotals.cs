/*
 * Totals for the whole consignment, written under the consignmentDetails element of a price check
 * as totalWeight, totalVolume and totalNumberOfPieces.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class ConsignmentTotals : BaseModel
    {
        #region Declarations
        
        /// <summary>
        /// Kept as strings, so the text is written exactly as assigned with no numeric formatting
        /// or range check; an unassigned total stays null and its element is left out.
        /// </summary>
        private string _TotalWeight;
        private string _TotalVolume;
        private string _TotalPieces;
        
        #endregion

        #region Constructors

        public ConsignmentTotals() { }

        #endregion

        #region Properties

        [XmlElement("totalWeight")]
        public string TotalWeight
        {
            get { return this._TotalWeight; }
            set { this._TotalWeight = value; OnPropertyChanged("TotalWeight"); }
        }

        [XmlElement("totalVolume")]
        public string TotalVolume
        {
            get { return this._TotalVolume; }
            set { this._TotalVolume = value; OnPropertyChanged("TotalVolume"); }
        }

        [XmlElement("totalNumberOfPieces")]
        public string TotalPieces
        {
            get { return this._TotalPieces; }
            set { this._TotalPieces = value; OnPropertyChanged("TotalPieces"); }
        }

        #endregion
    }
}
