/*
 * A label item that carries an image as raw bytes, plus the size it is displayed at, a source type
 * and an integration id. WriteXml and ReadXml put its own attributes, including the bytes as
 * Base64, on an ImageItem element. The base class then adds its attributes and parts inside the
 * same element. Setting ImageBytes decodes the image to record its pixel size. Every property
 * change on either the base or this class ends in a "Self" change, so a binding to Self is
 * refreshed whenever anything about the item changes.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows.Media;
using System.IO;
using System.Drawing;

namespace PriraVik.Label.PaperLabel 
{
    [Serializable]
    public class ImageItem : BaseLabelItem, INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        byte[] _imageBytes;
        double _displayedWidth;
        double _displayedHeight;
        double _displayedOpacity;
        int _integrationID;
        ImageType _imageSourceType;

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            string localName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(localName);
            writer.WriteAttributeString("DisplayedWidth", _displayedWidth.ToString());
            writer.WriteAttributeString("DisplayedHeight", _displayedHeight.ToString());
            writer.WriteAttributeString("IntgId", _integrationID.ToString());
            writer.WriteAttributeString("Type", _imageSourceType.ToString());
            // An empty byte array becomes an empty attribute.
            writer.WriteAttributeString("Image", Convert.ToBase64String(_imageBytes));
            // Comes after this class's attributes and before the end tag. That way the base
            // attributes join the same start tag and the base parts nest inside this element.
            base.WriteXml(writer);
            writer.WriteEndElement();
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            string localName = NameSpaceName.CleanName(this.GetType());
            //Caller must move to the element.
            if (reader.MoveToContent() == XmlNodeType.Element
                && reader.LocalName == localName)
            {
                double.TryParse(reader["DisplayedWidth"], out _displayedWidth);
                double.TryParse(reader["DisplayedHeight"], out _displayedHeight);
                int.TryParse(reader["IntgId"], out _integrationID);
                Enum.TryParse(reader["Type"], out _imageSourceType);
                var imageString = reader["Image"];
                // A missing or empty Image attribute leaves the current bytes. Otherwise,
                // assigning through ImageBytes also measures the new image.
                if (imageString != null && imageString.Length > 0)
                {
                    ImageBytes = Convert.FromBase64String(imageString);
                }


                // The reader has not moved yet, so the base reads its attributes from this same
                // element and then advances past it. It has to run last.
                base.ReadXml(reader);
            }
        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        public ImageType ImageSourceType { get { return _imageSourceType; } set { _imageSourceType = value; OnPropertyChanged("ImageSourceType"); } }
        public int IntegrationID { get { return _integrationID; } set { _integrationID = value; OnPropertyChanged("IntegrationFieldID"); } }

        /// <summary>
        /// Returns this object. Raising a "Self" change makes bindings on it re-evaluate.
        /// </summary>
        public object Self { get { return this; } }
        public long FileSize
        {
            get
            {
                if (_imageBytes != null)
                {
                    return _imageBytes.Length;
                }
                return 0;
            }
        }


        /// <summary>
        /// The setter announces the bytes, measures them, then raises "Self", in that order.
        /// </summary>
        public byte[] ImageBytes
        {
            get
            {
                return _imageBytes;
            }
            set
            {
                _imageBytes = value;
                OnPropertyChanged("ImageBytes");
                Measure();
                OnPropertyChanged("Self");
            }
        }
        public int actualWidth
        {
            get;
            set;
        }
        public int actualHeight
        {
            get;
            set;
        }
        /// <summary>
        /// Decodes the bytes with System.Drawing to read the pixel size; a 200 by 100 picture sets
        /// actualWidth 200 and actualHeight 100. Any decode failure, such as an empty array, is
        /// swallowed and the previous sizes stay.
        /// </summary>
        void Measure()
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(ImageBytes))
                {
                    System.Drawing.Image image = System.Drawing.Image.FromStream(ms);
                    actualWidth = image.Width;
                    actualHeight = image.Height;
                    OnPropertyChanged("actualWidth");
                    OnPropertyChanged("actualHeight");
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Parts are cloned as in the base, but the copy shares the same byte array and keeps the
        /// same UniqueId. Assigning ImageBytes here measures the image again.
        /// </summary>
        public new object Clone()
        {
            return new ImageItem() {actualHeight =actualHeight, actualWidth = actualWidth, Border = (PriraVik.Label.PaperLabel.Borders)this.Border.Clone(), Colors = (PriraVik.Label.PaperLabel.Colors)this.Colors.Clone(), DisplayedOpacity = this.DisplayedOpacity, DisplayedHeight = this.DisplayedHeight, DisplayedWidth = this.DisplayedWidth, ImageBytes = this.ImageBytes, isColorUsed = this.isColorUsed, isPositionUsed = this.isPositionUsed, isRotationUsed = this.isRotationUsed, Position = (PriraVik.Label.PaperLabel.Position)this.Position.Clone(), Rotation = (PriraVik.Label.PaperLabel.Rotations)this.Rotation.Clone(), UniqueId = this.UniqueId, IntegrationID = this.IntegrationID, ImageSourceType = this.ImageSourceType };
        }



        public double DisplayedWidth
        {
            get
            {
                return _displayedWidth;
            }
            set
            {
                _displayedWidth = value;
                OnPropertyChanged("DisplayedWidth");
            }
        }
        public double DisplayedHeight
        {
            get
            {
                return _displayedHeight;
            }
            set
            {
                _displayedHeight = value;
                OnPropertyChanged("DisplayedHeight");
            }
        }
        public ImageItem()
        {
            // Fields are set directly, so nothing is raised before the handlers below are
            // attached. The UniqueId set in the base constructor is replaced by one made with the
            // ImageItem prefix.
            _imageBytes = new byte[0];
            _displayedHeight = 10;
            _displayedWidth = 10;
            _imageSourceType = ImageType.File;
            _integrationID = -1;
            _displayedOpacity = 1.0;
            isColorUsed = false;
            UniqueId = UniqueIDs.CreateID("ImageItem");

            this.PropertyChanged += ImageItem_PropertyChanged;
            // This class declares its own PropertyChanged, separate from the base one. Changes
            // raised by base setters therefore reach it only through this subscription.
            base.PropertyChanged += Base_PropertyChanged;
        }

        void Base_PropertyChanged(object sender, PropertyChangedEventArgs e)
        { //if the base layout changes, we need to update ourself for the preview/dwg UIs
            //HACK by just forcing the self property to change when we get a another property change;
            OnPropertyChanged(e.PropertyName);

        }

        void ImageItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The check stops a "Self" change from raising "Self" again without end.
            if (e.PropertyName != "Self")
            {
                OnPropertyChanged("Self");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected new void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
