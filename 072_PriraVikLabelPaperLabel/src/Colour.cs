using System;
using System.Linq;
using System.Windows.Media;
using System.IO;
using System.ComponentModel;
namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// ARGB colour whose Self property is re-raised on every channel change, so converter bindings
    /// on Self refresh.
    /// </summary>
    [Serializable]
    public class Colour : INotifyPropertyChanged, ICloneable
    {
        byte a;
        byte r;
        byte g;
        byte b;


        public object Clone()
        {
            return new Colour(a, r, g, b);
        }


        /// <summary>
        /// Order is A,B,G,R, not ARGB: opaque red (A 255, R 255, G 0, B 0) gives "255,0,0,255".
        /// ParseString reads the same order.
        /// </summary>
        public string FormatString()
        {
            string rv = "";
            rv = a.ToString() + "," + b.ToString() + "," + g.ToString() + "," + r.ToString();
            return rv;
        }
        /// <summary>
        /// Needs four parts, each a number from 0 to 255, or Convert.ToByte or the index throws.
        /// Fields are set directly, so no change events fire, Self included.
        /// </summary>
        public void ParseString(string s)
        {
            string[] s1 = s.Split(',');
            a = Convert.ToByte(s1[0]);
            b = Convert.ToByte(s1[1]);
            g = Convert.ToByte(s1[2]);
            r = Convert.ToByte(s1[3]);
        }

        
        /// <summary>
        /// Parameters are in A,R,G,B order, unlike the string format.
        /// </summary>
        public Colour(byte a, byte r, byte g, byte b)
        {
            this.A = a;
            this.R = r;
            this.G = g;
            this.B = b;
            this.PropertyChanged += Colour_PropertyChanged;
        }
        /// <summary>
        /// Facade function, so that in XAML we can always set Colors binding to .Colors.
        /// if we where to switch some functionality to here we can, subclass the colors for more value by binding to self.
        /// 
        /// XAML results so we can use any type of Styling to mutate its value externally from the xAML source as seen below
        /// {Binding Path=Colors Mode=TwoWay StringFormat=FontColor}"
        ///
        /// XAML Code
        ///  <TextBlock.Foreground>
        ///           <LinearGradientBrush  MappingMode="RelativeToBoundingBox" EndPoint="0.5,1" StartPoint="0.5,0">
        ///                <GradientStop Offset="0.0" Color="{Binding Path= .Colors Converter={StaticResource ColorsToColour} ConverterParameter=Top}" />
        ///                <GradientStop Offset="1.0" Color="Black"  />
        ///         </LinearGradientBrush>
        ///     </TextBlock.Foreground>
        /// 
        /// </summary>
        public Colour Self { get { return this; } }



        public byte A { get { return a; } set { a = value; OnPropertyChanged("A"); } }
        public byte R { get { return r; } set { r = value; OnPropertyChanged("R"); } }
        public byte G { get { return g; } set { g = value; OnPropertyChanged("G"); } }
        public byte B { get { return b; } set { b = value; OnPropertyChanged("B"); } }

        /// <summary>
        /// Opaque black: A is 255, and R, G and B are 0.
        /// </summary>
        public Colour()
        {
            A = System.Windows.Media.Colors.Black.A;
            R = System.Windows.Media.Colors.Black.R;
            G = System.Windows.Media.Colors.Black.G;
            B = System.Windows.Media.Colors.Black.B;
            this.PropertyChanged += Colour_PropertyChanged;
        }

        void Colour_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName != "Self")
            {
                OnPropertyChanged("Self");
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
