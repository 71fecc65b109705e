using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Attached dependency properties for the DataGrid.
    /// </summary>
    public static class DataGrid
    {
        /// <summary>
        /// Control whether to auto-scroll to the bottom when an item is added.
        /// </summary>
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.RegisterAttached(
            "AutoScroll",
            typeof(bool),
            typeof(System.Windows.Controls.DataGrid),
            new PropertyMetadata(false));

        /// <summary>
        /// Implementation for the auto-scroll.
        /// </summary>
        public static readonly DependencyProperty AutoScrollHandlerProperty = DependencyProperty.RegisterAttached(
            "AutoScrollHandler",
            typeof(AutoScrollHandler),
            typeof(System.Windows.Controls.DataGrid));

        /// <summary>
        /// Returns the value of the AutoScroll property.
        /// </summary>
        /// <returns>Whether auto-scroll is enabled.</returns>
        public static bool GetAutoScroll(System.Windows.Controls.DataGrid instance)
        {
            // The unboxing cast holds because the metadata default is false, so an unset grid
            // returns false.
            return (bool)instance.GetValue(AutoScrollProperty);
        }

        /// <summary>
        /// Control whether to auto-scroll to the bottom when an item is added.
        /// </summary>
        /// <param name="value">Whether to enable auto-scroll.</param>
        public static void SetAutoScroll(System.Windows.Controls.DataGrid instance, bool value)
        {
            // Get the current handler value from the data grid
            var autoScrollHandler = (AutoScrollHandler)instance.GetValue(AutoScrollHandlerProperty);

            // If the handler exists, tear it down
            if (autoScrollHandler != null)
            {
                // The old handler is disposed before a new one is created. Turning auto-scroll on
                // twice therefore never leaves two live handlers scrolling the same grid.
                autoScrollHandler.Dispose();
                instance.SetValue(AutoScrollHandlerProperty, null);
            }

            // Set the property on the data grid
            instance.SetValue(AutoScrollProperty, value);

            // If the value is true, create a new handler
            if (value)
            {
                // A fresh handler is made on every enable. Setting false leaves only the disposed,
                // inert one.
                instance.SetValue(AutoScrollHandlerProperty, new AutoScrollHandler(instance));
            }
        }
    }

    /// <summary>
    /// Handles auto-scroll for data grids.
    /// </summary>
    public class AutoScrollHandler : IDisposable
    {
        /// <summary>
        /// Dispose sets this to null. Both event lambdas check it, so a disposed handler stays
        /// subscribed but does nothing.
        /// </summary>
        private System.Windows.Controls.DataGrid _dataGrid;

        /// <summary>
        /// Create a new auto-scroll handler for a data grid.
        /// </summary>
        /// <param name="dataGrid">Data grid to auto-scroll.</param>
        public AutoScrollHandler(System.Windows.Controls.DataGrid dataGrid)
        {
            // Store the data grid
            _dataGrid = dataGrid;

            // Add handlers for all the events we need to track
            RegisterHandlers();
        }

        // Setup the handler to be notified when items are added or collection is changed
        private void RegisterHandlers()
        {
            // If the data grid exist, bind to its events
            if (_dataGrid != null)
            {
                // Subscribe to LoadingRow to scroll when a new row is added to the data grid
                _dataGrid.LoadingRow += (sender, e) =>
                    {
                        // This check covers a handler that was disposed after subscribing.
                        if (_dataGrid == null)
                        {
                            return;
                        }

                        // Scroll a lone new item into focus
                        _dataGrid.ScrollIntoView(e.Row.Item);
                    };
                // On resize, the grid scrolls to the last item. The Count check keeps an empty
                // grid from indexing -1. For example, with 5 items, Items[4] is shown.
                _dataGrid.SizeChanged += (sender, e) =>
                    {
                        if (_dataGrid != null && _dataGrid.Items.Count > 0)
                        {
                            _dataGrid.ScrollIntoView(_dataGrid.Items[_dataGrid.Items.Count - 1]);   
                        }                        
                    };
            }
        }

        /// <summary>
        /// Release the data grid so the handlers stop scrolling it.
        /// </summary>
        public void Dispose()
        {
            // This only drops the reference. The LoadingRow and SizeChanged subscriptions remain,
            // and their null checks turn them into no-ops.
            _dataGrid = null;
        }
    }
}
