using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using PELVAVIO.Shipping.BusinessObjects.Print.Template;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// A named area of the template. It inherits its size from Dimensions and holds its own list of
    /// elements.
    /// </summary>
    [Serializable]
    public class Region : Dimensions
    {
        private string _Name;
        private RegionType _RegionType;
        private List<TemplateElement> _Elements;
        private Point _StartingPosition;
        /// <summary>
        /// Row spacing defaults to 10 when nothing else is set, and that value also applies when
        /// the XML does not include it.
        /// </summary>
        private int _RowSpacing = 10;

        public Region()
        {
            this.Name = string.Empty;
            this.RegionType = RegionType.None;
            // Elements starts as an empty list, but StartingPosition stays null until it is set.
            this.Elements = new List<TemplateElement>();
        }

        /// <summary>
        /// Gets or sets the row spacing.
        /// </summary>
        /// <value>
        /// The row spacing.
        /// </value>
        public int RowSpacing
        {
            get => this._RowSpacing;
            // Unlike the other properties, this setter raises no PropertyChanged, so bound views
            // do not update when it changes.
            set => this._RowSpacing = value;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("Name")]
        public string Name
        {
            get => this._Name;
            set
            {
                this._Name = value;
                this.OnPropertyChanged(nameof(this.Name));
            }
        }

        /// <summary>
        /// Gets or sets the type of the region.
        /// </summary>
        /// <value>
        /// The type of the region.
        /// </value>
        [XmlAttribute("RegionType")]
        public RegionType RegionType
        {
            get => this._RegionType;
            set
            {
                this._RegionType = value;
                this.OnPropertyChanged(nameof(this.RegionType));
            }
        }

        /// <summary>
        /// Gets or sets the elements.
        /// </summary>
        /// <value>
        /// The elements.
        /// </value>
        public List<TemplateElement> Elements
        {
            get => this._Elements;
            set
            {
                this._Elements = value;
                this.OnPropertyChanged(nameof(this.Elements));
            }
        }

        /// <summary>
        /// Gets or sets the starting position.
        /// </summary>
        /// <value>
        /// The starting position.
        /// </value>
        public Point StartingPosition
        {
            get => this._StartingPosition;
            set
            {
                this._StartingPosition = value;
                this.OnPropertyChanged(nameof(this.StartingPosition));
            }
        }
    }
}
