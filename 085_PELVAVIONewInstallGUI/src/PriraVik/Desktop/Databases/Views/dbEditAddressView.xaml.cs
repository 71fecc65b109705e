using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for dbEditAddressView.xaml
    /// </summary>
    public partial class dbEditAddressView : UserControl, IdbEditAddressView
    {
        #region Constructors

        //-----------------------------------------------------------------------------------------------------
        //
        //  Name:       dbEditAddressView()
        //
        //  Object:     Constructor
        //
        //-----------------------------------------------------------------------------------------------------
        public dbEditAddressView()
        {
            // Must run before the view model is assigned or any named control such as chkConstant
            // is used, because the XAML elements do not exist until it runs.
            InitializeComponent();  
        }

        #endregion Constructors

        #region Public Members
        //-----------------------------------------------------------------------------------------------------
        //
        //  Name:       DisplayIndex
        //
        //  Object:     Property for the position of this control in a collection
        //
        //-----------------------------------------------------------------------------------------------------
        public int DisplayIndex { get; set; }

        //-----------------------------------------------------------------------------------------------------
        //
        //  Name:       ViewModel
        //
        //  Object:     View's viewmodel
        //
        //-----------------------------------------------------------------------------------------------------
        public IViewModel ViewModel
        {
            // The view model is only the DataContext cast to IViewModel. If a DataContext of
            // another type is set elsewhere, the cast throws when this getter is read.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion Public Members

    }

    #region Supporting Classes

    //-----------------------------------------------------------------------------------------------------
    //
    //  Class:      VisibilityConverter
    //
    //  Object:     Class to convert the visibility of UI elements
    //
    //-----------------------------------------------------------------------------------------------------
    internal class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Works in both directions: a bool becomes a Visibility, and a Visibility becomes a bool
        /// when the target type is bool.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((value is bool))                                // Process boolean values
            {
                // The parameter text "NOT" in any letter case inverts the mapping, so true
                // collapses the element and false shows it. Any other parameter, or none, keeps
                // the direct mapping.
                if ((parameter != null) && (parameter.ToString().ToUpper() == "NOT"))
                {
                    if (targetType == typeof(Visibility))
                    {
                        if ((bool)value == true)
                            return Visibility.Collapsed;
                        return Visibility.Visible;
                    }
                }
                else
                {
                    if (targetType == typeof(Visibility))
                    {
                        if ((bool)value == true)
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                }
            }
            else if ((value is Visibility) && (targetType == typeof(bool)))    // Process visibility values
            {
                Visibility _visibility = (Visibility)value;
                // Only Visible and Collapsed are matched; Hidden drops out of the switch and falls
                // through to the Visible default below.
                switch (_visibility)
                {
                    case Visibility.Visible:
                        return true;
                    case Visibility.Collapsed:
                        return false;
                }
            }
            // Every input not handled above ends here, including null, non-bool values, a bool
            // asked for a type other than Visibility, and Visibility.Hidden, so the caller gets
            // Visible even when it asked for a bool.
            return Visibility.Visible;
        }

        //-----------------------------------------------------------------------------------------------------
        //
        //  Name:       ConvertBack()
        //
        //  In:         value - object - The value produced by the binding target.
        //              targetType - type - The type to convert to.
        //              parameter - object - The converter parameter to use.
        //              culture - cultre - The culture to use in the converter.
        //
        //  Return:     object - value as a bool
        //
        //  Object:     The Binding Source value is converted back to a bool - Vsibility
        //
        //-----------------------------------------------------------------------------------------------------
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack ignores the parameter, so a binding that uses "NOT" does not have its
            // inversion undone on the way back. A true value returns Visible whatever the
            // parameter was.
            if ((value is bool))                                // Process boolean values
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value == true)
                        return Visibility.Visible;
                    return Visibility.Collapsed;
                }
            }
            else if ((value is Visibility) && (targetType == typeof(bool)))    // Process visibility values
            {
                Visibility _visibility = (Visibility)value;
                switch (_visibility)
                {
                    case Visibility.Visible:
                        return true;
                    case Visibility.Collapsed:
                        return false;
                }
            }
            // As in Convert, unmatched input, including Hidden and null, returns Visible rather
            // than a bool.
            return Visibility.Visible;
        }
    }

    #endregion Supporting Classes

}
