/*
 * Code-behind for a header user control that exposes its caption label and separator border as
 * plain CLR properties. Each getter and setter forwards straight to the XAML elements lblCaption
 * and llBorder, so the values are held by those elements and not by this class.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Import.FixedLengthFiles.SharedControls
{
    public partial class HeaderControl : UserControl
    {
        public HeaderControl()
        {
            InitializeComponent();
        }

        public string Caption
        {
            get { return (string)lblCaption.Content; }
            set { lblCaption.Content = value; }
        }

        public double LineThickNess
        {
            // Only the top edge counts, because the setter zeros the other three sides; reading
            // back returns the last value set, e.g. 2 after setting 2.
            get { return llBorder.BorderThickness.Top; }
            set
            {
                llBorder.BorderThickness = new Thickness
                {
                    Top = value,
                    Right = 0,
                    Left = 0,
                    Bottom = 0
                };
            }
        }

        public FontWeight Caption_FontWeight
        {
            get { return lblCaption.FontWeight; }
            set { lblCaption.FontWeight = value; }
        }

        public FontStyle Caption_FontStyle
        {
            get { return lblCaption.FontStyle; }
            set { lblCaption.FontStyle = value; }
        }

        public System.Windows.Media.FontFamily Caption_FontFamily
        {
            get { return lblCaption.FontFamily; }
            set { lblCaption.FontFamily = value; }
        }

        public double Caption_FontSize
        {
            get { return lblCaption.FontSize; }
            set { lblCaption.FontSize = value; }
        }
    }
}
