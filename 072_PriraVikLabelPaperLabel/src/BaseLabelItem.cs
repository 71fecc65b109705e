/*
 * Holds the state shared by every label item: nickname, unique id, data code text, opacity, and
 * the colour, position, border and rotation parts. Each property setter raises PropertyChanged.
 * The XML methods write and read this state as attributes plus nested parts on an element the
 * caller has already opened, so subclasses such as ImageItem and OvalItem wrap them in their own
 * start and end tags. Clone deep-copies the four parts but keeps the same UniqueId, and setNewID
 * gives an item a fresh one.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class BaseLabelItem : ILabelItem, INotifyPropertyChanged, ICloneable
    {
        #region EntityStorageClasses

        string _nickName;
        string _dataCodeText;
        Colors _colors;
        Position _postion;
        string _UniqueId;
        Borders _border;
        Rotations _rotation;
        double _displayedOpacity;

        #endregion

        #region CloneMethod
        /// <summary>
        /// Border, Colors, Position and Rotation are cloned so the copy can be edited on its own.
        /// The UniqueId is copied as is, so call setNewID on the result when the copy must be told
        /// apart from its source.
        /// </summary>
        public object Clone()
        {
            return new BaseLabelItem() { Border = (PriraVik.Label.PaperLabel.Borders)this.Border.Clone(), Colors = (PriraVik.Label.PaperLabel.Colors)this.Colors.Clone(), isColorUsed = this.isColorUsed, isPositionUsed = this.isPositionUsed, isRotationUsed = this.isRotationUsed, isOpacityUsed = this.isOpacityUsed, isContentSizeUsed = this.isContentSizeUsed, Position = (PriraVik.Label.PaperLabel.Position)this.Position.Clone(), Rotation = (PriraVik.Label.PaperLabel.Rotations)this.Rotation.Clone(), UniqueId = this.UniqueId, NickName = this.NickName, DataCodeText = this.DataCodeText, DisplayedOpacity = this.DisplayedOpacity };
        }
        #endregion

        public bool isColorUsed { get; set; }
        public bool isPositionUsed { get; set; }
        public bool isRotationUsed { get; set; }
        public bool isOpacityUsed { get; set; }
        public bool isContentSizeUsed { get; set; }

        #region CustomReaderWriterMethods
        /// <summary>
        /// Writes no start or end tag of its own. The four attributes go first so they land on the
        /// caller's open start tag before anything the parts write. The parts follow in the order
        /// ReadXml expects: colors, position, border, rotation.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("NickName", this._nickName);
            writer.WriteAttributeString("UniqueID", this._UniqueId);
            writer.WriteAttributeString("DataCodeText", this._dataCodeText);
            writer.WriteAttributeString("DisplayedOpacity", this._displayedOpacity.ToString());

            this._colors.WriteXml(writer);
            this._postion.WriteXml(writer);
            this._border.WriteXml(writer);
            this._rotation.WriteXml(writer);
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            _nickName = reader["NickName"];
            _UniqueId = reader["UniqueID"];
            _dataCodeText = reader["DataCodeText"];
            _displayedOpacity = Convert.ToDouble(reader["DisplayedOpacity"]);

            // Each Read steps the reader to the next node before a part reads itself, and the last
            // one steps past rotation. The part order has to stay in step with WriteXml.
            reader.Read();
            _colors.ReadXml(reader);
            reader.Read();
            _postion.ReadXml(reader);
            reader.Read();
            _border.ReadXml(reader);
            reader.Read();
            _rotation.ReadXml(reader);
            reader.Read();
        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        #endregion

        #region PublicMethods
        public Borders Border { get { return _border; } set { _border = value; OnPropertyChanged("Border"); } }
        public string NickName { get { return _nickName; } set { _nickName = value; OnPropertyChanged("NickName"); } }
        public string DataCodeText { get { return _dataCodeText; } set { _dataCodeText = value; OnPropertyChanged("DataCodeText"); } }
        public double DisplayedOpacity { get { return _displayedOpacity; } set { _displayedOpacity = value; OnPropertyChanged("DisplayedOpacity"); } }
        public Colors Colors { get { return _colors; } set { _colors = value; OnPropertyChanged("Colors"); } }
        public Rotations Rotation { get { return _rotation; } set { _rotation = value; OnPropertyChanged("Rotation"); } }
        public Position Position { get { return _postion; } set { _postion = value; OnPropertyChanged("Position"); } }
        public string UniqueId { get { return _UniqueId; } set { _UniqueId = value; OnPropertyChanged("UniqueId"); } }
        #endregion




        public BaseLabelItem()
        {
            this.Position = new Position();
            this.Border = new Borders();
            this.Colors = new Colors();
            this.Rotation = new Rotations();
            setNewID();


            isColorUsed = true;
            isRotationUsed = true;
            isPositionUsed = true;
            isOpacityUsed = true;
            isContentSizeUsed = false;

            // GetType gives the runtime type, so a subclass gets its own prefix. At 14:23:05.12345
            // this yields "OvalItem_14230512345" for an oval.
            NickName = GetType().Name.ToString() + "_" + DateTime.Now.ToString("HHmmssfffff");
            DataCodeText = "";
            _displayedOpacity = 1.0;
        }

        /// <summary>
        /// Takes only Colors, UniqueId, Position and Rotation from b. Border, nickname, data code
        /// text and opacity stay as they are.
        /// </summary>
        public void setBase(ILabelItem b)
        {
            this.Colors = b.Colors;
            UniqueId = b.UniqueId;
            this.Position = b.Position;
            this.Rotation = b.Rotation;
        }
        public void setNewID()
        { //creating objects with a new ids. for example when a item is copied.
            UniqueId = UniqueIDs.CreateID("BaseLabelItem");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
