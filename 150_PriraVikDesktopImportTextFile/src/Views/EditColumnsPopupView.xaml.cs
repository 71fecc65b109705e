/*
 * Code-behind for the column editing popup, plus two helpers used from XAML. FocusExtension is an
 * attached nullable bool that keeps keyboard focus and a bound value in step in both directions:
 * setting it true calls Focus, waiting until the element is visible, and GotFocus/LostFocus
 * handlers write the focus state back. VisibilityConverter maps a bool to Visibility, inverted by
 * the parameter "NOT", and maps a Visibility back to a bool.
 */
using System.Windows.Controls;
using System.Windows;
using System;
using System.Windows.Data;
using System.Globalization;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.TextFile.Views
{
    /// <summary>
    /// Interaction logic for EditColumnsPopupView.xaml
    /// </summary>
    public partial class EditColumnsPopupView : UserControl, IEditColumnsPopupView
    {
        public EditColumnsPopupView()
        {
            this.InitializeComponent();
        }
        #region IView Members

        public int DisplayIndex { get; set; }

        /// <summary>
        /// The getter casts DataContext, so a DataContext that is not an IViewModel throws
        /// InvalidCastException.
        /// </summary>
        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }

        }

        private void DataGrid_Selected(object sender, RoutedEventArgs e)
        {

        }

        #endregion
    }

    public static class FocusExtension
    {
        /// <summary>
        /// No default value is given, so the property starts as null; IsFocusedChanged relies on
        /// that null to spot the first assignment on an element.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
          DependencyProperty.RegisterAttached("IsFocused", typeof(bool?),
          typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// The cast means the property can only be attached to FrameworkElements. On the first
        /// assignment, any element not named PART_EditableTextBox gets the GotFocus and LostFocus
        /// handlers.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)d;
            if (e.OldValue == null)
            {
                // Register event handlers
                // Add the event handler only on IsFocused old value is null
                // this is to avoid register duplicate event handlers
                String fname = fe.Name;
                
                if (fname == "PART_EditableTextBox")
                {
                    
                }
                else
                {
                    
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;
                }
            }
            // This runs on every change made while the element is invisible, so
            // fe_IsVisibleChanged can be subscribed more than once.
            if (fe.IsVisible == false)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }

            try
            {
                // Focus is requested only when the new value is true. A null new value fails the
                // bool cast, and the catch discards that exception.
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue == true)
                    {

                        fe.Focus();
                    }
            }
            catch(Exception innerEx)
            {
                String exData = innerEx.Message.ToString();
            }
        }

        /// <summary>
        /// Runs on every visibility change, but unsubscribes only once the element is visible and
        /// the property is still true. A later true value set while hidden needs a new subscription
        /// from IsFocusedChanged.
        /// </summary>
        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //Unsubscribe the event and invoke the Focus method
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible && (bool?)((FrameworkElement)sender).GetValue(FocusExtension.IsFocusedProperty) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                // Call the Focus only when the UI is visible
                fe.Focus();
            }
        }

        /// <summary>
        /// For a ComboBox, focus that lands while its template's PART_EditableTextBox is focused
        /// does not set the property, so focus moving into the inner text box leaves the value
        /// alone. If the template has no such part, FindName returns null and the value is set to
        /// true.
        /// </summary>
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            // Update IsFocused attached property
            String fname = "";
            FrameworkElement fe = (FrameworkElement)sender;
            fname = fe.Name;

            bool okToAddFocus = true;
            if (sender is ComboBox)
            {
                TextBox txt = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)(ComboBox)sender);

                if (txt != null)
                {
                    if (txt.IsFocused) okToAddFocus = false;
                }
                
            }

            if (okToAddFocus) fe.SetValue(IsFocusedProperty, true);
        }

        /// <summary>
        /// Mirrors the GotFocus handler: the value becomes false unless the ComboBox's editable
        /// text box is the focused element at that moment.
        /// </summary>
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            // Update IsFocused attached property
            String fname = "";
            FrameworkElement fe = (FrameworkElement)sender;
            fname = fe.Name;

            bool okToAddFocus = true;
            if (sender is ComboBox)
            {
                TextBox txt = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (FrameworkElement)(ComboBox)sender);

                if (txt != null)
                {
                    if (txt.IsFocused) okToAddFocus = false;
                }                                
            }

            if (okToAddFocus) fe.SetValue(IsFocusedProperty, false);
        }
    }

    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The parameter is trimmed and upper-cased, so " not " becomes "NOT". With it, true gives
        /// Collapsed and false gives Visible; without it, true gives Visible and false gives
        /// Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string a = "";
                if (parameter != null)
                    a = parameter.ToString().ToUpper().Trim();

                if (value is bool)
                {
                    if ((bool)value)
                    {
                        if (a == "NOT")
                            return Visibility.Collapsed;

                        return Visibility.Visible;
                    }
                    else
                    {
                        if (a == "NOT")
                            return Visibility.Visible;

                        return Visibility.Collapsed;
                    }
                }
                else if (value is Visibility)
                {
                    Visibility vis = (Visibility)value;
                    switch (vis)
                    {
                        case Visibility.Hidden:
                        case Visibility.Collapsed:
                            return false;
                        default:
                            return true;
                    }

                }
            }
            catch(Exception innerEx)
            {
                String exData = innerEx.Message.ToString();
            
            }
            // Any other input type, null included, gives null. ConvertBack also returns null for
            // every input.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
