/*
 * Holds a label item's border, made of a colour, an on/off flag and a Thicknezz, and serialises
 * these as attributes of a single XML element. Changes to the Thicknezz object are relayed as
 * "Thickness" and "DisplayedThickness" notifications, because the Thickness setter moves the event
 * subscription whenever the instance is replaced. DisplayedThickness reports the real thickness
 * only while the border is enabled.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabel
{
    [XmlInclude(typeof(Thickness))]
    [Serializable]
    public class Borders : INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        private Colour _color;
        private bool _isEnabled;
        private Thicknezz _thickness;

        public void WriteXml(XmlWriter writer)
        {
            string name = NameSpaceName.CleanName(this.GetType());
            //start the element
            writer.WriteStartElement(name);

            writer.WriteAttributeString("IsEnabled", _isEnabled.ToString());
            writer.WriteAttributeString("Color", _color.FormatString());
            writer.WriteAttributeString("Thickness", _thickness.FormatString());

            //close the element
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads only when positioned on the matching element. A failed parse of IsEnabled sets it
        /// to false. The colour and thickness are parsed into the instances already held in the
        /// fields instead of replacing them.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            string name = NameSpaceName.CleanName(this.GetType());
            //must start at the correct element to fill the properties
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == name)
            {
                string enabled = reader["IsEnabled"];
                string color = reader["Color"];
                string thick = reader["Thickness"];
                bool.TryParse(enabled, out _isEnabled);

                _color.ParseString(color);
                _thickness.ParseString(thick);
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public object Clone()
        {
            Borders b = new Borders();
            b.Color = this.Color;
            b.isEnabled = this.isEnabled;
            // The Thicknezz constructor takes bottom before top, and this call keeps that order.
            b.Thickness = new Thicknezz(this.Thickness.Left, this.Thickness.Right, this.Thickness.Bottom, this.Thickness.Top);
            return b;
        }

        /// <summary>
        /// A disabled border reports a newly constructed default Thicknezz, so the stored thickness
        /// is kept while the display shows the default. Setting this property writes through to
        /// Thickness.
        /// </summary>
        public Thicknezz DisplayedThickness
        {
            get
            {
                if (isEnabled)
                    return _thickness;

                return new Thicknezz();
            }
            set
            {
                this.Thickness = value;
                OnPropertyChanged("DisplayedThickness");
                OnPropertyChanged("Thickness");
            }
        }

        public Thicknezz Thickness
        {
            get { return _thickness; }
            // The new value must not be null, because the subscription below dereferences it. The
            // old instance is unsubscribed, so its later changes no longer raise events here.
            set
            {
                //remove the event handler prior to dereference and memory leaks
                if (_thickness != null)
                {
                    _thickness.PropertyChanged -= _thickness_PropertyChanged;
                }
                _thickness = value;
                _thickness.PropertyChanged += _thickness_PropertyChanged;
                OnPropertyChanged("Thickness");
                OnPropertyChanged("DisplayedThickness");
            }
        }

        private void _thickness_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Thickness");
            OnPropertyChanged("DisplayedThickness");
        }

        public Colour Color
        {
            get { return _color; }
            set { _color = value; OnPropertyChanged("Color"); }
        }

        public bool isEnabled
        {
            get { return _isEnabled; }
            // Also raises DisplayedThickness, since that value depends on the flag.
            set { _isEnabled = value; OnPropertyChanged("isEnabled"); OnPropertyChanged("DisplayedThickness"); }
        }

        public Borders()
        {
            this.Color = ColorConverters.Convert(System.Windows.Media.Colors.Black);
            isEnabled = false;
            Thickness = new Thicknezz(1);
        }

        public Borders(Color c, int thicknezz = 1, bool set = false)
        {
            this.Color = ColorConverters.Convert(c);
            Thickness = new Thicknezz(thicknezz);
            isEnabled = set;
        }

        public Borders(Color c, int left, int right, int top, int bottom, bool set = false)
        {
            this.Color = ColorConverters.Convert(c);
            Thickness = new Thicknezz(left, right, bottom, top);
            isEnabled = set;
        }

        /// <summary>
        /// Unlike the other constructors, this one enables the border.
        /// </summary>
        public Borders(int left, int right, int top, int bottom)
        {
            this.Color = ColorConverters.Convert(System.Windows.Media.Colors.Black);
            Thickness = new Thicknezz(left, right, bottom, top);
            isEnabled = true;
        }

        /// <summary>
        /// Replaces the Thicknezz instance instead of changing it, so the setter rebinds the change
        /// handler.
        /// </summary>
        public void SetThickness(int left, int right, int top, int bottom)
        {
            Thickness = new Thicknezz(left, right, bottom, top);
        }

        public void SetThickness(int value)
        {
            Thickness = new Thicknezz((int)value);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate into a local first, so an unsubscribe between the null check and the
        /// call cannot leave it null.
        /// </summary>
        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
