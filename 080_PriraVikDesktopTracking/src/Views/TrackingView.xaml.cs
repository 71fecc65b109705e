/*
 * A WPF user control whose data grid gains and loses text columns at runtime through event
 * aggregator messages. The file also holds a converter that maps bool and Visibility in either
 * direction. Subscriptions to the column events begin when ViewModel is set and end when Dispose
 * is called. Column failures are swallowed, so a bad payload leaves the grid unchanged.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Tracking.Events;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PriraVik.Desktop.Tracking.Views
{
    /// <summary>
    /// Interaction logic for TrackingView.xaml
    /// </summary>
    public partial class TrackingView : UserControl, ITrackingView
    {
        /// <summary>
        /// Used both to subscribe in the ViewModel setter and to unsubscribe in Dispose.
        /// </summary>
        private IEventAggregator _EventAggregator;

        public TrackingView(IEventAggregator eventaggregator)
        {
            InitializeComponent();
            _EventAggregator = eventaggregator;
        }

        /// <summary>
        /// Gets and sets the display index of the view which gets and sets the tab index that this view sits on
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets and sets the IViewModel that is associated with this view
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                // A null DataContext returns null. A DataContext that does not implement
                // IViewModel throws an InvalidCastException.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;

                // Subscribing here rather than in the constructor means the grid reacts to column
                // events only after a view model has been attached.
                _EventAggregator.GetEvent<AddBatchColumnEvent>().Subscribe(AddColumn);
                _EventAggregator.GetEvent<RemoveBatchColumnEvent>().Subscribe(RemoveColumn);
            }
        }        

        private void AddColumn(AddColumnPayload p)
        {
            try
            {
                DataGridTextColumn dc = new DataGridTextColumn();
                dc.Header = p.Header;
                string bp = p.BindingPath;
                // Strips one leading dot so the path binds relative to the row item. For example,
                // ".Reference" becomes "Reference", while "..Reference" becomes ".Reference". A
                // null BindingPath throws here, and the catch skips the column silently.
                if (bp.StartsWith("."))
                    bp = bp.Substring(1);
                dc.Binding = new System.Windows.Data.Binding(bp);
                dgColumns.Columns.Add(dc);
            }
            catch { }
        }

        private void RemoveColumn(RemoveColumnPayload p)
        {
            try
            {
                // Enumerable.Reverse buffers the columns, so removing one inside the loop does not
                // break the enumeration. Scanning from the end removes only the most recently
                // added column with a matching header, and the break stops after that one removal.
                // A column with a null header throws on ToString, which ends the search with
                // nothing removed.
                foreach (DataGridColumn dc in dgColumns.Columns.Reverse())
                {
                    if (dc.Header.ToString() == p.Header)
                    {
                        dgColumns.Columns.Remove(dc);
                        break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Unsubscribes from all events so that the class can be garbage collected from memory once the calling class finished using it
        /// </summary>
        public void Dispose()
        {
            // Guards against a view that was never given an aggregator.
            if (_EventAggregator != null)
            {
                _EventAggregator.GetEvent<AddBatchColumnEvent>().Unsubscribe(AddColumn);
                _EventAggregator.GetEvent<RemoveBatchColumnEvent>().Unsubscribe(RemoveColumn);
            }
        }
    }

    /// <summary>
    /// Maps bool to Visibility and Visibility to bool. Passing "NOT" as the parameter, matched
    /// case-insensitively through ToUpper, inverts the mapping.
    /// </summary>
    internal class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Value converter from bool to Visibility
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool not = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                not = true;

            // For example, true gives Visible with no parameter, and true gives Collapsed with
            // "not".
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value == true)
                    {
                        if (not == true)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (not == true)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    // Only Collapsed and Visible are mapped. Hidden falls through to the default
                    // below.
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed :
                            if (not == true)
                                return true;
                            else
                                return false;
                        case Visibility.Visible :
                            if (not == true)
                                return false;
                            else
                                return true;
                    }
                }
            }
            // Every unmatched case returns Visible, even when the target type is bool. This covers
            // a null value, another value type, a mismatched target type, and Hidden.
            return Visibility.Visible;
        }

        /// <summary>
        /// Value converter back method from Visibility to bool
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The logic is identical to Convert: the result depends on the runtime type of the
            // value, not on the direction of the conversion. For example, Collapsed with a bool
            // target gives false, or true with "NOT".
            bool not = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                not = true;

            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value == true)
                    {
                        if (not == true)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (not == true)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (not == true)
                                return true;
                            else
                                return false;
                        case Visibility.Visible:
                            if (not == true)
                                return false;
                            else
                                return true;
                    }
                }
            }

            // The same fallback as Convert: unmatched input returns Visible regardless of the
            // target type.
            return Visibility.Visible;
        }
    }
}
