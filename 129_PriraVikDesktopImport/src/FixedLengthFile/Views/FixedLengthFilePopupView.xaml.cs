/*
 * Code-behind for the fixed-length file popup, plus a converter between bool and Visibility. The
 * view has no logic of its own; it exposes its view model through DataContext. The converter turns
 * a bool into Visibility, inverted when the parameter is "NOT", and turns a Visibility back into a
 * bool.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PriraVik.Desktop.Import.FixedLengthFile.Views
{
    /// <summary>
    /// Interaction logic for FixedLengthFilePopupView.xaml
    /// </summary>
    public partial class FixedLengthFilePopupView : UserControl, IFixedLengthFilePopupView
    {

        public FixedLengthFilePopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A plain auto-property with no behaviour attached in this class.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Property to hold a reference to the view model
        /// </summary>
        public IViewModel ViewModel
        {
            // The cast throws if DataContext holds something that is not an IViewModel.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }

    public class VisibilityConverter : IValueConverter
    {
        #region IValueConverter Members
        //Converter to convert the boolean type to visibility type
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string formatString = "";
                
                // The parameter is trimmed and upper-cased, so " not " and "Not" both match "NOT".
                if (parameter != null)
                    formatString = parameter.ToString().ToUpper().Trim();
                
                if (value is bool)
                {
                    // Example: true with parameter "NOT" gives Collapsed; true with no parameter
                    // gives Visible.
                    if ((bool)value)
                    {
                        if (formatString == "NOT")
                            return Visibility.Collapsed;
                        else return Visibility.Visible;
                    }
                    else
                    {
                        if (formatString == "NOT")
                            return Visibility.Visible;
                        else return Visibility.Collapsed;
                    }
                }
                else if (value is Visibility)
                {

                    Visibility vis = (Visibility)value;

                    // Collapsed and Hidden both map to false; Visible maps to true.
                    switch (vis)
                    {

                        case Visibility.Collapsed:

                        case Visibility.Hidden:

                            return false;

                        default:

                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message.ToString();
            }
            // Returned when the value is null or of any other type, or when an exception was
            // caught.
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Always null, so the converter has no effect in the target-to-source direction.
            return null;
        }
        #endregion
    }
}
