/*
 * A check box label item that extends TextItem with a check shape and a check size, adding its own
 * cloning, XML persistence and change notification. It declares its own PropertyChanged event and
 * OnPropertyChanged, which hide the inherited ones. The constructor forwards each BaseLabelItem
 * notification to this event, so listeners on a CheckItem see base changes as well as checkType
 * and checkWidth changes. WriteXml writes its attributes, then the base item's XML, then the font;
 * ReadXml reads attributes, then calls base.ReadXml and font.ReadXml.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class CheckItem : TextItem, INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        private CheckTypes _checkType;
        private double _checkSize;

        #region IClonable
        /// <summary>
        /// Border, Colors, font, Position and Rotation are cloned rather than shared. UniqueId is
        /// copied, so the clone carries the source's ID.
        /// </summary>
        public new object Clone()
        {
            CheckItem clone = new CheckItem()
            {
                checkType = this.checkType,
                checkWidth = this.checkWidth,
                font = (Fontz)this.font.Clone(),
                IntegrationFieldId = this.IntegrationFieldId,
                maxHeight = this.maxHeight,
                maxWidth = this.maxWidth,
                staticTextEnd = this.staticTextEnd,
                staticTextStart = this.staticTextStart,
                wordWrap = this.wordWrap,
                Border = (Borders)this.Border.Clone(),
                Colors = (Colors)this.Colors.Clone(),
                isColorUsed = this.isColorUsed,
                isPositionUsed = this.isPositionUsed,
                isRotationUsed = this.isRotationUsed,
                Position = (Position)this.Position.Clone(),
                Rotation = (Rotations)this.Rotation.Clone(),
                UniqueId = this.UniqueId
            };
            // The cloned Colors object is new and has no subscribers, so the clone's own handlers
            // for Colors and font changes are attached here.
            clone.Colors.PropertyChanged += new PropertyChangedEventHandler(clone.Colors_PropertyChanged);
            clone.font.PropertyChanged += new PropertyChangedEventHandler(clone.font_PropertyChanged);
            return clone;
        }
        #endregion

        #region IXmlSerializable Methods
        public void WriteXml(XmlWriter writer)
        {
            CheckItem ci = this;
            string cleanname = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(cleanname);

            writer.WriteAttributeString("Type", ci._checkType.ToString());
            writer.WriteAttributeString("CheckSize", ci._checkSize.ToString());
            writer.WriteAttributeString("IntgID", this.IntegrationFieldId.ToString());
            writer.WriteAttributeString("StaticStartText", staticTextStart.ToString());
            writer.WriteAttributeString("StaticEndText", staticTextEnd.ToString());
            writer.WriteAttributeString("MaxWidth", maxWidth.ToString());
            writer.WriteAttributeString("MaxHeight", maxHeight.ToString());
            writer.WriteAttributeString("TextWrapping", wordWrap.ToString());

            ((BaseLabelItem)ci).WriteXml(writer);
            this.font.WriteXml(writer);

            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            string cleanname = NameSpaceName.CleanName(this.GetType());

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == cleanname)
            {
                // TryParse always assigns its out argument and writes 0 when an attribute is
                // missing or unparsable. A missing IntgID therefore reads back as 0, and a missing
                // MaxWidth or MaxHeight as 0.
                int intgid = -1;
                double mw = 50000;
                double mh = 50000;
                TextWrapping tw = TextWrapping.NoWrapping;

                // A failed enum parse leaves the enum's zero value. A missing attribute makes the
                // reader indexer return null, which then fails to parse.
                Enum.TryParse<CheckTypes>(reader["Type"], out this._checkType);
                double.TryParse(reader["CheckSize"], out this._checkSize);
                int.TryParse(reader["IntgID"], out intgid);
                // A missing text attribute comes back as null from the indexer and is stored as
                // null.
                this.staticTextStart = reader["StaticStartText"];
                this.staticTextEnd = reader["StaticEndText"];
                double.TryParse(reader["MaxWidth"], out mw);
                double.TryParse(reader["MaxHeight"], out mh);
                Enum.TryParse<TextWrapping>(reader["TextWrapping"], out tw);

                this.IntegrationFieldId = intgid;
                this.maxWidth = mw;
                this.maxHeight = mh;
                this.wordWrap = tw;

                base.ReadXml(reader);
                this.font.ReadXml(reader);
            }
        }

        public XmlSchema GetSchema()
        {
            return (null);
        }
        #endregion

        public CheckTypes checkType
        {
            get { return this._checkType; }
            set
            {
                this._checkType = value;
                this.OnPropertyChanged("checkType");
            }
        }

        public double checkWidth
        {
            get { return this._checkSize; }
            set
            {
                this._checkSize = value;
                this.OnPropertyChanged("checkWidth");
            }
        }

        /// <summary>
        /// The defaults are start text "Check Item" and a rectangle check of size 25. The check
        /// fields are assigned directly, so their own change events do not fire here.
        /// </summary>
        public CheckItem()
        {
            this.staticTextStart = "Check Item";
            this._checkType = CheckTypes.Rectangle;
            this._checkSize = 25;
            UniqueId = UniqueIDs.CreateID(UniqueIDs.BaseIds.CheckItem);
            ((BaseLabelItem)this).PropertyChanged += new PropertyChangedEventHandler(CheckItem_PropertyChanged);
        }

        /// <summary>
        /// Re-raises base item notifications on this class's PropertyChanged, which hides the base
        /// event; without it, CheckItem listeners would miss base property changes.
        /// </summary>
        void CheckItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Allows us to fire on property changed events if we need to at some point.
        /// </summary>
        /// <param name="propertyname"></param>
        protected void OnPropertyChanged(string propertyname)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
            }
        }
        #endregion


    }
}
