/*
 * Code-behind for a header made of a caption label and a border line declared in XAML. Each
 * property reads and writes a named element directly, so the control stores no state of its own.
 * Because these are plain CLR properties, none of them can be the target of a binding or a style
 * setter. InitializeComponent must run before any property is used, because that is where the
 * named elements are created.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PriraVik.Desktop.Controls
{
    /// <summary>
    /// Interaction logic for HeaderControl.xaml
    /// </summary>
    public partial class HeaderControl : UserControl
    {
        #region CONSTRUCTORS

        public HeaderControl()
        {
            InitializeComponent();
        }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        #region Caption

        public string Caption
        {
            get { return (string)lblCaption.Content; }
            set { lblCaption.Content = value; }
        }

        #endregion Caption

        #region LineThickNess

        /// <summary>
        /// The getter reports only the Top thickness. The setter zeroes the other three sides, so
        /// the border shows as a single line along the top edge.
        /// </summary>
        public double LineThickNess
        {
            get { return llBorder.BorderThickness.Top; }
            set
            {
                llBorder.BorderThickness = new Thickness { Top = value, Right = 0, Left = 0, Bottom = 0 };
            }
        }

        #endregion

        #region Caption_FontWeight

        public FontWeight Caption_FontWeight
        {
            get { return lblCaption.FontWeight; }
            set { lblCaption.FontWeight = value; }
        }

        #endregion

        #region Caption_FontStyle

        public FontStyle Caption_FontStyle
        {
            get { return lblCaption.FontStyle; }
            set { lblCaption.FontStyle = value; }
        }

        #endregion

        #region Caption_FontFamily

        public FontFamily Caption_FontFamily
        {
            get { return lblCaption.FontFamily; }
            set { lblCaption.FontFamily = value; }
        }

        #endregion

        #region Caption_FontSize

        public double Caption_FontSize
        {
            get { return lblCaption.FontSize; }
            set { lblCaption.FontSize = value; }
        }

        #endregion Caption_FontSize

        #endregion PROPERTIES
    }
}
