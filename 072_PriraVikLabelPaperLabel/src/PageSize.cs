/*
 * Describes the printable page: its size in inches, orientation, DPI, paper size and a nested
 * Margin. Choosing Letter or Legal through PaperSize also fixes Width and Height, whose setters
 * are private, so paper size is how dimensions are set from outside. Changes to the margin created
 * in the constructor are passed on as a "Margin" change on the page. WriteXml nests the Margin
 * element inside the page element, and ReadXml steps the reader through that nesting.
 */
using System;

using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;

using System.Windows;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class PageSize : INotifyPropertyChanged, ICloneable , IXmlSerializable
    {


        #region Serialization

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(NameSpaceName.CleanName(this.GetType()));
            writer.WriteAttributeString("Width", Width.ToString());
            writer.WriteAttributeString("Height", Height.ToString());
            writer.WriteAttributeString("PageOrientation", PageOrientation.ToString());
            writer.WriteAttributeString("DPI", DPI.ToString());
            writer.WriteAttributeString("PaperSize", PaperSize.ToString());

            // The Margin is written as a child element, so all page attributes have to be written
            // before it.
            Margin.WriteXml(writer);

            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            string name = NameSpaceName.CleanName(this.GetType());

            // Nothing is read unless the reader is on the page element. Fields are assigned
            // directly, so Width and Height come from the file even for a paper size other than
            // Letter or Legal, and no change notifications are raised.
            if ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == name))
            {
                string w = reader["Width"];
                string h = reader["Height"];
                string d = reader["DPI"];
                string o = reader["PageOrientation"];
                string s = reader["PaperSize"];

                // These parse with the current culture, matching the ToString calls in WriteXml. A
                // failed number parse leaves 0, and a failed enum parse leaves the enum default.
                double.TryParse(w, out _Width);
                double.TryParse(h, out _Height);
                Int32.TryParse(d, out _DPI);
                Enum.TryParse<PageOrientation>(o, out _PageOrientation);
                Enum.TryParse<PaperSize>(s, out _PaperSize);

                // This Read moves from the page element to its Margin child. The Read after
                // Margin.ReadXml moves on to the page's end element and leaves the reader there
                // for the caller.
                reader.Read();
                
                Margin.ReadXml(reader);
                reader.Read();

            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public object Clone()
        {
            // Width and Height are copied after PaperSize, since the PaperSize setter only
            // sets them for Letter and Legal.
            return new PageSize() {  DPI = this.DPI, Margin = (Margin)this.Margin.Clone(), PageOrientation = this.PageOrientation, PaperSize = this.PaperSize, Width = this.Width, Height = this.Height };
        }

        #endregion

        #region Fields

        private double _Width;
        private double _Height;
        private Margin _Margin;
        private PaperSize _PaperSize;
        private PageOrientation _PageOrientation;
        private int _DPI;

        #endregion

        #region Properties

        public int DPI
        {
            get
            {
                return _DPI;
            }

            set
            {
                _DPI = value;
                OnPropertyChanged("DPI");
            }
        }

        public double Width
        {
            get
            {


                return _Width;
            }

            private set
            {
                _Width = value;
                OnPropertyChanged("Width");
            }
        }

        public double Height
        {
            get
            {

                return _Height;
            }

            private set
            {
                _Height = value;
                OnPropertyChanged("Height");
            }
        }


        public Margin Margin
        {
            get
            {
                return _Margin;
            }

            set
            {
                _Margin = value;
                OnPropertyChanged("Margin");
            }
        }

        public PageOrientation PageOrientation
        {
            get
            {
                return _PageOrientation;
            }

            set
            {
                _PageOrientation = value;
                OnPropertyChanged("PageOrientation");
            }
        }

        public PaperSize PaperSize
        {
            get
            {
                return _PaperSize;
            }

            set
            {
                _PaperSize = value;

                // Only Letter (8.5 x 11) and Legal (8.5 x 14) set dimensions; any other paper size
                // keeps the previous Width and Height.
                if (value == PaperSize.Letter)
                {
                    Width = 8.5; //inches
                    Height = 11; //inches
                }
                else if (value == PaperSize.Legal)
                {
                    Width = 8.5; //inches
                    Height = 14; //inches
                }

                OnPropertyChanged("PaperSize");
            }
        }
        #endregion

        #region Constructors

        public PageSize()
        {
            DPI = 96;
            Margin = new Margin();
            PageOrientation = PageOrientation.Portrait;
            // Setting Letter here gives a new page of 8.5 x 11 inches.
            PaperSize = PaperSize.Letter;
            Margin.PropertyChanged += new PropertyChangedEventHandler(Margin_PropertyChanged);
        }

        /// <summary>
        /// Any property change on the margin is relayed as a single "Margin" change on the page,
        /// without saying which side changed.
        /// </summary>
        void Margin_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Margin");
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }

        #endregion
    }
}
