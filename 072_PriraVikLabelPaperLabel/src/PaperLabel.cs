/*
 * Represents a whole label: a name, a page description, a printer choice, a rotate flag and a list
 * of label items of any type. Save builds an XmlSerializer that also knows the assembly's
 * serializable exported types, and because the class implements IXmlSerializable the serializer
 * hands the writing to WriteXml. Load deserializes into a separate instance and copies its values
 * into this one. WriteXml and ReadXml must stay in step: first the printer and rotate attributes,
 * then the PageSize element, then a LabelItems element holding one element per item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;

using System.Windows;

using System.IO;

using System.Reflection;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class PaperLabel : INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
            #region Properites for rotating the page and printers

        public bool RotatePage
        {
            get
            {
                return _RotatePage;
            }

            set
            {
                _RotatePage = value;
                OnPropertyChanged("RotatePage");
            }
        }


        /// <summary>
        /// Rotating the page turns it upside down: RotatePage true gives 180 degrees and false
        /// gives 0.
        /// </summary>
        public double FlipAngle
        {
            get
            {
                if (_RotatePage)
                    return 180;
                return 0;
            }
        }

        public string PrinterName
        {
            get
            {
                return _PrinterName;
            }

            set
            {
                _PrinterName = value;
                OnPropertyChanged("PrinterName");
            }
        }
        #endregion

        #region Clone

        /// <summary>
        /// Items that implement ICloneable are cloned; any other item is added to the new list as
        /// the same reference.
        /// </summary>
        public object Clone()
        {

            PaperLabel pl = new PaperLabel();

            foreach (object o in LabelItems)
            {
                if (typeof(ICloneable).IsAssignableFrom(o.GetType()))
                    pl.LabelItems.Add((o as ICloneable).Clone());
                else
                    pl.LabelItems.Add(o);
            }

            pl.Name = this.Name;
            pl.PageSize = (PageSize)this.PageSize.Clone();
            pl.PrinterName = this.PrinterName;
            pl.RotatePage = this.RotatePage;


            return pl;
        }

        #endregion

        #region Fields

        private string _name;
        private PageSize _pageSize;
        private List<object> _LabelItems;
        private string _PrinterName;
        private bool _RotatePage;
 
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public PageSize PageSize
        {
            get
            {
                return _pageSize;
            }

            set
            {
                _pageSize = value;
                OnPropertyChanged("PageSize");
            }
        }

        public List<object> LabelItems
        {
            get
            {
                return _LabelItems;
            }

            set
            {
                _LabelItems = value;
                OnPropertyChanged("LabelItems");
            }
        }
        #endregion

        #region Constructors

        public PaperLabel()
        {
            // The default name ends with a timestamp made of month, day, year, minutes, 12-hour
            // hour and seconds, in that order.
            Name = "New Paper Label " + DateTime.Now.ToString("MM-dd-yyyy-mm-hh-ss");
            PageSize = new PageSize();
            LabelItems = new List<object>();
            RotatePage = false;
        }


        #endregion

        #region Methods & Functions
        public void Save(string fileName)
        {

            if (File.Exists(fileName))
                File.Delete(fileName);

            Assembly a = Assembly.GetExecutingAssembly();

            List<Type> xmlSeriableTypes = new List<Type>();

            // Each exported type that is not an interface, is marked [Serializable] and is not a
            // static class (abstract and sealed together) is passed to the serializer as an extra
            // known type.
            foreach (Type t in a.GetExportedTypes())
            {
                if (
                    (!t.IsInterface)
                    &&
                    (t.IsSerializable)
                    &&
                    !(
                    (t.IsAbstract)
                    &&
                    (t.IsSealed)
                    )
                    )
                {
                    xmlSeriableTypes.Add(t);
                }
            }

            // MatrixTransform is added by hand because it is not one of this assembly's exported
            // types.
            xmlSeriableTypes.Add(typeof(System.Windows.Media.MatrixTransform));

            XmlSerializer serializer = new XmlSerializer(typeof(PaperLabel), xmlSeriableTypes.ToArray());

            using (TextWriter writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, this);
            }
            serializer = null;

        }


        public void WriteXml(XmlWriter writer)
        {
            // The serializer has already opened the PaperLabel element, so only its attributes and
            // children are written here. RotatePage is written as "True" or "False", which is the
            // form ReadXml checks for.
            writer.WriteAttributeString("Printer", PrinterName);
            writer.WriteAttributeString("RotatePage", RotatePage.ToString());
            PageSize.WriteXml(writer);

            writer.WriteStartElement("LabelItems");
            foreach (object o in _LabelItems)
            {
                Type t = o.GetType();
                string s = EnumDictionary.designerItems[t];

                // Items that do not implement IXmlSerializable are not written to the file.
                if (o is IXmlSerializable)
                    (o as IXmlSerializable).WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {

            // The item list is cleared first so that reading replaces the items instead of
            // appending to them.
            _LabelItems.Clear();

            if ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "PaperLabel"))
            {
                PrinterName = reader["Printer"];

                if (reader["RotatePage"] == "True")
                    RotatePage = true;
                else
                    RotatePage = false;

                // This Read moves to the PageSize element. After PageSize.ReadXml leaves the
                // reader on the page's end element, the next Read moves on to LabelItems.
                reader.Read();
                _pageSize.ReadXml(reader);
                reader.Read();

                if (reader.LocalName == "LabelItems")
                {
                    // An item-less LabelItems written as an empty element moves straight to the
                    // PaperLabel end tag, while an explicit open and close pair lands on the
                    // LabelItems end tag. Both cases return with no items.
                    reader.Read();
                    if ((reader.LocalName == "LabelItems") && (reader.NodeType == XmlNodeType.EndElement))
                        return;
                    if ((reader.LocalName == "PaperLabel") && (reader.NodeType == XmlNodeType.EndElement))
                        return;

                    // Each pass reads one item through XMLSerializerReadChildObject.Read and then
                    // advances the reader. The loop stops on the LabelItems end tag, and null
                    // results are dropped.
                    while (reader.LocalName != "LabelItems")
                    {
                        object o = XMLSerializerReadChildObject.Read(reader);

                        if (o != null)
                            LabelItems.Add(o);
                        reader.Read();
                    }
                }
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public bool Load(string fileName)
        {
            bool result = false;

            if (File.Exists(fileName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PaperLabel));

                using (FileStream fileStream = new FileStream(fileName, FileMode.Open))
                {
                    // The file is read into a separate instance built by the serializer, and its
                    // values are then copied over. Items are appended to this label's existing
                    // list rather than replacing it, and a missing file returns false with nothing
                    // changed.
                    PaperLabel label = (PaperLabel)serializer.Deserialize(fileStream);
                    Name = label.Name;
                    PageSize = label.PageSize;
                    PrinterName = label.PrinterName;
                    RotatePage = label.RotatePage;
                    foreach (object o in label.LabelItems)
                    {
                        LabelItems.Add(o);
                    }
                    result = true;
                    serializer = null;
                }
            }

            return result;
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
