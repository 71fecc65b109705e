/*
 * A label item whose page is one of two sizes: Laser at 7.5 by 5 inches, or any other LabelSize at
 * 4 by 6 inches. Width and Height are computed in device units as DPI times inches rather than
 * stored. For that reason, changing labelSize or DPI also raises change notifications for Width
 * and Height. XML holds only the size plus the base item's data; DPI, LabelsToRender and
 * CurrentImageNumber are not written.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabel
{
    // this class represents the Priravik Label for the first 2 paper labels
    [Serializable]
    public class PriraVikLabel : BaseLabelItem, ICloneable, IXmlSerializable
    {
        private string[] _LabelsToRender;
        private LabelSize _labelSize;
        private int _DPI;
        private int _currentImageNumber;

        #region IXmlSerializable Methods
        public void WriteXml(XmlWriter writer)
        {
            string cleanname = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(cleanname);
            writer.WriteAttributeString("Size", this._labelSize.ToString());
            base.WriteXml(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// There is no element name check here: Size is read from whatever node the reader is on. A
        /// missing or unknown value leaves the LabelSize zero value.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Enum.TryParse<LabelSize>(reader["Size"], out this._labelSize);
            base.ReadXml(reader);
        }

        public XmlSchema GetSchema()
        {
            return (null);
        }
        #endregion

        /// <summary>
        /// names of label(s) to render
        /// </summary>
        public string[] LabelsToRender
        {
            get
            {
                return _LabelsToRender;
            }
            set
            {
                _LabelsToRender = value;
                OnPropertyChanged("LabelsToRender");
            }
        }

        /// <summary>
        /// self reference
        /// </summary>
        public object Self
        {
            get { return this; }
        }

        #region CONSTS
        /// <summary>
        /// laser label height in inches
        /// </summary>
        public double laserLabelHeight { get { return 5; } }
        /// <summary>
        /// laser label width in inches
        /// </summary>
        public double laserLabelWidth { get { return 7.5; } }

        /// <summary>
        /// 6x4 label width in inches
        /// </summary>
        public double fourBySixWidth { get { return 4; } }

        /// <summary>
        /// 6x4 label height in inches
        /// </summary>
        public double fourBySixHeight { get { return 6; } }
        #endregion

        /// <summary>
        /// Each assignment raises a change notification for this property.
        /// </summary>
        public int CurrentImageNumber
        {
            get
            {
                return _currentImageNumber;
            }
            set
            {
                _currentImageNumber = value;
                OnPropertyChanged("CurrentImageNumber");
            }
        }

        public int DPI
        {
            get
            {
                return _DPI;
            }
            set
            {
                // Width and Height are notified along with DPI because both are DPI multiplied by
                // a fixed inch size.
                _DPI = value;
                OnPropertyChanged("DPI");
                NotifySizeChange();
            }
        }

        private void NotifySizeChange()
        {
            
            OnPropertyChanged("Width");
            OnPropertyChanged("Height");
        }

        public PriraVikLabel()
        {
            // labelSize is set before DPI, so the first size notification runs while DPI is still
            // 0. After both are set, a 4 by 6 label at 96 DPI is 384 by 576.
            this.labelSize = LabelSize.SixByFour;
            this.DPI = 96;
            _currentImageNumber = 0;
        }

        #region IClonable
        /// <summary>
        /// Values are assigned through the property setters, which raise notifications on the new
        /// object. LabelsToRender is an array, so the clone refers to the same array instance as
        /// the source.
        /// </summary>
        public new object Clone()
        {
            return new PriraVikLabel()
            {
                Border = (Borders)this.Border.Clone(),
                Colors = (Colors)this.Colors.Clone(),
                isColorUsed = this.isColorUsed,
                isPositionUsed = this.isPositionUsed,
                isRotationUsed = this.isRotationUsed,
                Position = (Position)this.Position.Clone(),
                Rotation = (Rotations)this.Rotation.Clone(),
                UniqueId = this.UniqueId,

                LabelsToRender = this.LabelsToRender,
                CurrentImageNumber = this.CurrentImageNumber,
                labelSize = this.labelSize,
                DPI = this.DPI
            };
        }
        #endregion

        /// <summary>
        /// 4x6 or 7.5 x5
        /// </summary>
        public LabelSize labelSize
        {
            get { return _labelSize; }
            set
            {
                _labelSize = value;
                OnPropertyChanged("labelSize");
                NotifySizeChange();
            }
        }

        /// <summary>
        /// representation of width in device units at the current DPI
        /// </summary>
        public double Width
        {
            get
            {
                // At 96 DPI, a Laser label is 96 × 7.5 = 720 wide; every other size is 96 × 4 =
                // 384.
                if (_labelSize == LabelSize.Laser)
                    return DPI * laserLabelWidth;
                else
                    return DPI * fourBySixWidth;
            }
        }

        /// <summary>
        /// representation of height in device units at the current DPI
        /// </summary>
        public double Height
        {
            get
            {
                // At 96 DPI, a Laser label is 96 × 5 = 480 high; every other size is 96 × 6 = 576.
                if (_labelSize == LabelSize.Laser)
                    return DPI * laserLabelHeight;
                else
                    return DPI * fourBySixHeight;
            }
        }
    }
}
