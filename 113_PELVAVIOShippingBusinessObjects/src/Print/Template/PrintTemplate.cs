using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using PELVAVIO.Shipping;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// Describes a print template configuration - part of PrintProfile that is used to instruct generation of printing EPL/ZPL labels/docs
    /// 
    /// The base document is a 4 x 6 format with any number of HeaderFooter areas and Regions being printed in the document
    /// Header and Footer are required to be exactly 4 inches wide and between 0 and 1.5 inches in height,
    /// Header must always begin at exaclty 2 inches above the lower left corner of the base document, and end at 1.5 inches above the lower left corner of the base document
    /// Footer must always begin at exaclty 0 inches above the lower left corner of the base document, and end at 1.5 inches above the lower left corner of the base document
    /// </summary>
    [Serializable]
    public class PrintTemplate : BaseModel
    {
        private string _Name;
        private string _Description;
        private DocumentTypes _DocumentTypes;
        private Offset _Offset;
        private Dimensions _Dimensions;
        private PrintDirectionType _PrintDirection;
        private List<TemplateElement> _Body;
        /// <summary>
        /// Null means no regions: RegionsSpecified is false and the element is not written at all,
        /// which differs from an empty list.
        /// </summary>
        private List<Region> _Regions;
        private HeaderFooter _Header;
        private HeaderFooter _Footer;
        private CopyDifferences _CopyDifferences;
        private PageOrientationType? _PageOrientation;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintTemplate" /> class.
        /// </summary>
        public PrintTemplate()
        {
            // Name, document types, dimensions and body are created here so they are never null on
            // a new template, while Offset, Regions, Header, Footer and CopyDifferences start null
            // and are left out of the XML until they are set.
            this.Name = string.Empty;
            this.DocumentTypes = new DocumentTypes();
            this.Dimensions = new Dimensions();
            this.Body = new List<TemplateElement>();
            // PrintDirection is not nullable, so it is always written to the XML, with None as the
            // default.
            this.PrintDirection = PrintDirectionType.None;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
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
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get => this._Description;
            set
            {
                this._Description = value;
                this.OnPropertyChanged(nameof(this.Description));
            }
        }

        /// <summary>
        /// Gets or sets the document types.
        /// </summary>
        /// <value>
        /// The document types.
        /// </value>
        public DocumentTypes DocumentTypes
        {
            get => this._DocumentTypes;
            set
            {
                this._DocumentTypes = value;
                this.OnPropertyChanged(nameof(this.DocumentTypes));
            }
        }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        public Offset Offset
        {
            get => this._Offset;
            set
            {
                this._Offset = value;
                this.OnPropertyChanged(nameof(this.Offset));
            }
        }

        /// <summary>
        /// Gets or sets the dimensions.
        /// </summary>
        /// <value>
        /// The dimensions.
        /// </value>
        public Dimensions Dimensions
        {
            get => this._Dimensions;
            set
            {
                this._Dimensions = value;
                this.OnPropertyChanged(nameof(this.Dimensions));
            }
        }

        /// <summary>
        /// Gets or sets the print direction.
        /// </summary>
        /// <value>
        /// The print direction.
        /// </value>
        public PrintDirectionType PrintDirection
        {
            get => this._PrintDirection;
            set
            {
                this._PrintDirection = value;
                this.OnPropertyChanged(nameof(this.PrintDirection));
            }
        }

        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        /// <value>
        /// The body.
        /// </value>
        public List<TemplateElement> Body
        {
            get => this._Body;
            set
            {
                this._Body = value;
                this.OnPropertyChanged(nameof(this.Body));
            }
        }

        /// <summary>
        /// Gets or sets the regions.
        /// </summary>
        /// <value>
        /// The regions.
        /// </value>
        public List<Region> Regions
        {
            get => this._Regions;
            set
            {
                this._Regions = value;
                this.OnPropertyChanged(nameof(this.Regions));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [regions specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [regions specified]; otherwise, <c>false</c>.
        /// </value>
        public bool RegionsSpecified => this._Regions != null;

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public HeaderFooter Header
        {
            get => this._Header;
            set
            {
                this._Header = value;
                this.OnPropertyChanged(nameof(this.Header));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [header specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [header specified]; otherwise, <c>false</c>.
        /// </value>
        public bool HeaderSpecified => this._Header != null;

        /// <summary>
        /// Gets or sets the footer.
        /// </summary>
        /// <value>
        /// The footer.
        /// </value>
        public HeaderFooter Footer
        {
            get => this._Footer;
            set
            {
                this._Footer = value;
                this.OnPropertyChanged(nameof(this.Footer));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [footer specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [footer specified]; otherwise, <c>false</c>.
        /// </value>
        public bool FooterSpecified => this._Footer != null;

        /// <summary>
        /// Gets or sets the copy differences.
        /// </summary>
        /// <value>
        /// The copy differences.
        /// </value>
        public CopyDifferences CopyDifferences
        {
            get => this._CopyDifferences;
            set
            {
                this._CopyDifferences = value;
                this.OnPropertyChanged(nameof(this.CopyDifferences));
            }
        }

        /// <summary>
        /// Gets a value indicating whether [copy differences specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [copy differences specified]; otherwise, <c>false</c>.
        /// </value>
        public bool CopyDifferencesSpecified => this._CopyDifferences != null;

        /// <summary>
        /// Gets or sets the page orientation.
        /// </summary>
        /// <value>
        /// The page orientation.
        /// </value>
        public PageOrientationType? PageOrientation
        {
            // Reading it while unset returns null; PageOrientationSpecified tells whether it is set.
            get => this._PageOrientation;
            set
            {
                // Assigning null clears the orientation.
                this._PageOrientation = value;
                this.OnPropertyChanged(nameof(this.PageOrientation));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [page orientation specified].
        /// </summary>
        /// <value>
        /// <c>true</c> if [page orientation specified]; otherwise, <c>false</c>.
        /// </value>
        public bool PageOrientationSpecified => this._PageOrientation.HasValue;
    }
}
