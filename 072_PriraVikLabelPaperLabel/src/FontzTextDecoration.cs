/*
 * Keeps four on/off text decoration flags with change notification. It stores them as one
 * comma-separated TextDecoration attribute on whatever element the caller has open. The token
 * strings are shared by WriteXml and ReadXml, so both sides use the same spelling.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class FontzTextDecoration : INotifyPropertyChanged
    {
        //TextDecoration type has no way of being serialized nor truely built for binding notify.
        bool _baseLine;
        /// <summary>
        /// Token for the flag above. ReadXml finds tokens with Contains, so no token may appear
        /// inside another.
        /// </summary>
        string bLine = "BaseLine";

        bool _overLine;
        string oLine = "OverLine";

        bool _strikeThrough;
        string sThrough = "StrikeThrough";

        bool _underLine;
        string uLine = "UnderLine";

        public bool UnderLine { get { return _underLine; } set { _underLine = value; OnPropertyChanged("UnderLine"); } }
        public bool StrikeThrough { get { return _strikeThrough; } set { _strikeThrough = value; OnPropertyChanged("StrikeThrough"); } }
        public bool OverLine { get { return _overLine; } set { _overLine = value; OnPropertyChanged("OverLine"); } }
        public bool BaseLine { get { return _baseLine; } set { _baseLine = value; OnPropertyChanged("BaseLine"); } }

        public FontzTextDecoration()
        {
            Clear();
        }
        /// <summary>
        /// Clear goes through the properties, so each flag raises its own change notification.
        /// </summary>
        public void Clear()
        {
            BaseLine = false;
            OverLine = false;
            UnderLine = false;
            StrikeThrough = false;
        }
      

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Tokens are appended in a fixed order. With OverLine and UnderLine set, the string
            // grows to ",OverLine,UnderLine" and the leading comma is cut, giving
            // "OverLine,UnderLine". With no flag set, the attribute is still written as an empty
            // string.
            string s = "";
            if (_baseLine == true)
            {
                s = bLine;
            }
            if (_overLine == true)
            {
                s = s + "," + oLine;
            }
            if (_strikeThrough == true)
            {
                s = s + "," + sThrough;
            }
            if (_underLine == true)
            {
                s = s + "," + uLine;
            }
            if (s.StartsWith(","))
            {
                s = s.Substring(1);
            }
            writer.WriteAttributeString("TextDecoration", s);
        }
        public object Clone()
        {
            return new FontzTextDecoration() { BaseLine = this.BaseLine, OverLine = this.OverLine, StrikeThrough = this.StrikeThrough, UnderLine = this.UnderLine };
        }


        public void ReadXml(System.Xml.XmlReader reader)
        {
            string s = reader["TextDecoration"];
            // Matches by substring. It only sets flags, and it writes the fields directly. So a
            // flag already true stays true whatever the attribute says, and no PropertyChanged is
            // raised.
            if (s.Contains(bLine))
            {
                _baseLine = true;
            }
            if (s.Contains(oLine))
            {
                _overLine = true;
            }
            if (s.Contains(sThrough))
            {
                _strikeThrough = true;
            }
            if (s.Contains(uLine))
            {
                _underLine = true;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        public event PropertyChangedEventHandler PropertyChanged;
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
