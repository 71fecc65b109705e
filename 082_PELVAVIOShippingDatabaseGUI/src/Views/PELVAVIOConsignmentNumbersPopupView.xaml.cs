/*
 * Code-behind for the consignment-numbers popup, which exposes its DataContext as its IViewModel,
 * together with a binding converter between bool and Visibility. Convert maps true to Visible and
 * false to Collapsed, or the reverse when the parameter is "NOT". When the target type is bool, it
 * maps Visibility back to bool. ConvertBack applies the plain mapping and ignores the parameter.
 */
using System;
using System.Windows.Controls;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.Database.GUI.ViewModels;


namespace PELVAVIO.Shipping.Database.GUI.Views
{
    public partial class PELVAVIOConsignmentNumbersPopupView : UserControl, ITNTConsignmentNumbersPopupView
    {
        public int DisplayIndex { get; set; }
        /// <summary>
        /// Reading casts DataContext, so a DataContext of another type fails with
        /// InvalidCastException, while a null DataContext reads back as null.
        /// </summary>
        public IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }
        public PELVAVIOConsignmentNumbersPopupView() : base()
        {
            InitializeComponent();
        }
    }
    /// <summary>
    /// value converter for visibility
    /// </summary>
    internal class VisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                // The parameter text is upper-cased, so "not", "Not" or "NOT" all invert the
                // result; any other parameter gives the plain mapping.
                if ((parameter != null) && (parameter.ToString().ToUpper() == "NOT"))
                {
                    if (targetType == typeof(System.Windows.Visibility))
                        return (((bool)value) == true) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                }
                else
                {
                    if (targetType == typeof(System.Windows.Visibility))
                        return (((bool)value) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
            }
            else if (value is System.Windows.Visibility)
            {
                // Only Collapsed and Visible are mapped; Hidden matches no case and falls through
                // to the default below.
                if (targetType == typeof(bool))
                {
                    switch ((System.Windows.Visibility)value)
                    {
                        case System.Windows.Visibility.Collapsed:
                            {
                                return false;
                            }
                         case System.Windows.Visibility.Visible:
                            {
                                return true;
                            }
                    }
                }
            }
            // Any combination that matched nothing returns Visibility.Visible, even when the
            // target type is bool; examples are a bool bound to a target that is not Visibility,
            // or a string value.
            return System.Windows.Visibility.Visible;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unlike Convert, this method never reads the parameter, so true always maps to
            // Visible and false to Collapsed.
            if (value is bool)
            {
                if (targetType == typeof(System.Windows.Visibility))
                    return (((bool)value) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            else if (value is System.Windows.Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((System.Windows.Visibility)value)
                    {
                        case System.Windows.Visibility.Collapsed:
                            {
                                return false;
                            }
                        case System.Windows.Visibility.Visible:
                            {
                                return true;
                            }
                    }
                }
            }
            return System.Windows.Visibility.Visible;
        }
    }
}
