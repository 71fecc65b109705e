// A border's four widths, as Borders holds them: saved with FormatString and read back with
// ParseString, in the manner of Padding.
using System;
using System.ComponentModel;
using System.Globalization;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Thicknezz : INotifyPropertyChanged
    {
        private double _left;
        private double _right;
        private double _top;
        private double _bottom;

        public Thicknezz() { }

        public Thicknezz(double uniform) : this(uniform, uniform, uniform, uniform) { }

        /// <summary>Borders passes the sides in this order: left, right, bottom, top.</summary>
        public Thicknezz(double left, double right, double bottom, double top)
        {
            _left = left;
            _right = right;
            _bottom = bottom;
            _top = top;
        }

        public double Left { get { return _left; } set { _left = value; OnPropertyChanged("Left"); } }
        public double Right { get { return _right; } set { _right = value; OnPropertyChanged("Right"); } }
        public double Top { get { return _top; } set { _top = value; OnPropertyChanged("Top"); } }
        public double Bottom { get { return _bottom; } set { _bottom = value; OnPropertyChanged("Bottom"); } }

        /// <summary>Order is left, right, top, bottom, as ParseString reads it.</summary>
        public string FormatString()
        {
            return _left.ToString(CultureInfo.InvariantCulture) + "," + _right.ToString(CultureInfo.InvariantCulture) + "," + _top.ToString(CultureInfo.InvariantCulture) + "," + _bottom.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// With fewer than four parts nothing changes; a part that fails to parse sets that side
        /// to 0. Fields are set directly, so no change notification is raised.
        /// </summary>
        public void ParseString(string s)
        {
            if (s == null)
                return;
            string[] arr = s.Split(',');
            if (arr.Length > 3)
            {
                double.TryParse(arr[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _left);
                double.TryParse(arr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _right);
                double.TryParse(arr[2], NumberStyles.Float, CultureInfo.InvariantCulture, out _top);
                double.TryParse(arr[3], NumberStyles.Float, CultureInfo.InvariantCulture, out _bottom);
            }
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
