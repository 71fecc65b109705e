/*
 * Code-behind for the reporting service settings view, plus a bool/Visibility converter for its
 * bindings. The view keeps its view model as the DataContext, so setting ViewModel is what binds
 * the XAML to it. VisibilityConverter maps bool to Visibility and Visibility to bool, with the
 * parameter NOT inverting the result. It applies the same mapping in both directions.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PriraVik.Reporting.Service.Views
{
    /// <summary>
    /// Interaction logic for ReportingServiceSettingsView.xaml
    /// </summary>
    public partial class ReportingServiceSettingsView : UserControl, IReportingServiceSettingsView
    {
        public ReportingServiceSettingsView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }
        /// <summary>
        /// A read casts DataContext to IViewModel. A DataContext of another type throws on read,
        /// while null comes back as null.
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }

    internal class VisibilityConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Any letter case of NOT, such as not or Not, turns on inversion; other parameters are
            // ignored.
            bool not = false;
            if (parameter != null)
            {
                if (parameter.ToString().ToUpper() == "NOT")
                    not = true;
            }
            if (value is Boolean)
            {
                // Example: true with a Visibility target gives Visible, or Collapsed with NOT;
                // false gives the reverse.
                if (targetType == typeof(Visibility))
                {
                    if ((Boolean)value)
                    {
                        if (not)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (not)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(Boolean))
                {
                    // Only Collapsed and Visible are mapped; Hidden falls through to the final
                    // return.
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (not)
                                return true;
                            else
                                return false;
                        case Visibility.Visible:
                            if (not)
                                return false;
                            else
                                return true;
                    }
                }
            }
            // Every unmapped case returns Visibility.Visible, even when a bool was asked for. This
            // covers a value that is neither bool nor Visibility, a target type other than the one
            // its branch expects, and Hidden.
            return Visibility.Visible;
        }

        /// <summary>
        /// Mirrors Convert exactly. A two-way binding that writes a Visibility back to a bool
        /// source goes through the Visibility branch with the same NOT inversion.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool not = false;
            if (parameter != null)
            {
                if (parameter.ToString().ToUpper() == "NOT")
                    not = true;
            }
            if (value is Boolean)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((Boolean)value)
                    {
                        if (not)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (not)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(Boolean))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (not)
                                return true;
                            else
                                return false;
                        case Visibility.Visible:
                            if (not)
                                return false;
                            else
                                return true;
                    }
                }
            }
            return Visibility.Visible;
        }
    }
}
