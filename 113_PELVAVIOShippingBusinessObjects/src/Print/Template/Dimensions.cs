/*
 * Holds a width and a height as doubles written as XML attributes instead of child elements;
 * HeaderFooter derives from it to give a header or footer section its size.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// Model for a Length and Width for dimensions 
    /// </summary>
    [Serializable]
    public class Dimensions : BaseModel
    {

        #region Declarations

        private double _Width;
        private double _Height;

        #endregion
        #region Constructors

        public Dimensions()
        {
            // Both start at zero and go through the setters, so each raises a notification; no
            // unit is applied or checked here.
            this.Height = 0;
            this.Width = 0;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Width
        /// </summary>
        [XmlAttribute("Width")]
        public double Width
        {
            get { return _Width; }
            set
            {
                this._Width = value;
                OnPropertyChanged("Width");
            }
        }

        /// <summary>
        /// Height
        /// </summary>
        [XmlAttribute("Height")]
        public double Height
        {
            get { return _Height; }
            set
            {
                this._Height = value;
                OnPropertyChanged("Height");
            }
        }

        #endregion
    }
}
