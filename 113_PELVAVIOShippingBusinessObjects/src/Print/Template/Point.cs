using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// A position made of two whole-number coordinates, written as X and Y attributes.
    /// </summary>
    [Serializable]
    public class Point : BaseModel
    {
        private int _X;
        private int _Y;

        /// <summary>
        /// A parameterless constructor is required so XmlSerializer can create the object; both
        /// coordinates start at 0.
        /// </summary>
        public Point()
        {
        }

        /// <summary>
        /// Assigns the fields directly, so no change notification is raised during construction.
        /// </summary>
        public Point(int x, int y)
        {
            this._X = x;
            this._Y = y;
        }

        /// <summary>
        /// Gets or sets the x.
        /// </summary>
        /// <value>
        /// The x.
        /// </value>
        [XmlAttribute("X")]
        public int X
        {
            get => this._X;
            set
            {
                this._X = value;
                this.OnPropertyChanged(nameof(this.X));
            }
        }

        /// <summary>
        /// Gets or sets the y.
        /// </summary>
        /// <value>
        /// The y.
        /// </value>
        [XmlAttribute("Y")]
        public int Y
        {
            get => this._Y;
            set
            {
                this._Y = value;
                this.OnPropertyChanged(nameof(this.Y));
            }
        }
    }
}
