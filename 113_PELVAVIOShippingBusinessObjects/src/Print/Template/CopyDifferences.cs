using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// Model for the differences between the copies in a template
    /// </summary>
    [Serializable]
    public class CopyDifferences : BaseModel
    {
        #region Declarations

        /// <summary>
        /// NumberOfCopies is set separately from Copies. Nothing here keeps it equal to
        /// Copies.Count.
        /// </summary>
        private int _NumberOfCopies;
        private List<Copy> _Copies;

        #endregion

        #region Constructors

        public CopyDifferences() 
        {
            this.NumberOfCopies = 0;   
            // Starts empty while NumberOfCopies is 0.
            this.Copies = new List<Copy>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Number of copies
        /// </summary>
        [XmlAttribute("NumberOfCopies")]
        public int NumberOfCopies
        {
            get { return _NumberOfCopies; }
            set
            {
                this._NumberOfCopies = value;
                OnPropertyChanged("NumberOfCopies");
            }
        }

        /// <summary>
        /// List of copies of the document
        /// </summary>
        public List<Copy> Copies
        {
            get { return _Copies; }
            set
            {
                this._Copies = value;
                OnPropertyChanged("Copies");
            }
        }
        #endregion
    }
}
