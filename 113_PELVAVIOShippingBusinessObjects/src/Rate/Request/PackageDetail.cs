/*
 * One line of pieces in a price check, written as a pieceLine element holding the piece count, the
 * per-piece measurements and a pallet value.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class PackageDetail : BaseModel
    {
        #region Declarations

        private string _NumberOfPieces;
        private Measurements _Measurements;
        private string _Pallet;
        
        #endregion

        #region Constructors
        
        public PackageDetail() { }

        #endregion

        #region Properties

        [XmlElement("numberOfPieces")]
        public string NumberOfPieces
        {
            get { return this._NumberOfPieces; }
            set { this._NumberOfPieces = value; OnPropertyChanged("NumberOfPieces"); }
        }

        /// <summary>
        /// The nested Measurements object is null until assigned, and then the pieceMeasurements
        /// element is left out entirely; the count and pallet are strings written as assigned.
        /// </summary>
        [XmlElement("pieceMeasurements")]
        public Measurements Measurements
        {
            get { return this._Measurements; }
            set { this._Measurements = value; OnPropertyChanged("Measurements"); }
        }

        [XmlElement("pallet")]
        public string Pallet
        {
            get { return this._Pallet; }
            set { this._Pallet = value; OnPropertyChanged("Pallet"); }
        }

        #endregion
    }
}
