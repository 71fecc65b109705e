/*
 * A DataGrid whose columns come from a bindable Cols collection. Each time the Cols value changes,
 * ColsPropertyChanged empties Columns and copies in the columns of the new collection. Assigning
 * Cols through its CLR setter also subscribes to that collection's CollectionChanged, which only
 * raises PropertyChanged naming "Columns".
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Controls
{
    public class DataGridBindableColumns : DataGrid, INotifyPropertyChanged
    {
        /// <summary>
        /// The default is null, so the grid keeps its own Columns until Cols is first given a
        /// value, and ColsPropertyChanged runs on every later change of value.
        /// </summary>
        public static readonly DependencyProperty ColsProperty = DependencyProperty.Register("Cols", typeof(ObservableCollection<DataGridColumn>), typeof(DataGridBindableColumns), new UIPropertyMetadata(null, ColsPropertyChanged));

        public DataGridBindableColumns()
        {
        }
        public ObservableCollection<DataGridColumn> Cols
        {
            get
            {
                return (ObservableCollection<DataGridColumn>)GetValue(ColsProperty);
            }
            set
            {
                SetValue(ColsProperty, value);
                // This subscription happens only through this setter; a binding or a SetValue call
                // writes the dependency property directly and skips it.
                Cols.CollectionChanged += Cols_CollectionChanged;
            }
        }

        private void Cols_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // This raises PropertyChanged for "Columns" but does not add or remove grid columns.
            OnPropertyChanged("Columns");
        }

        public static void ColsPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DataGridBindableColumns dataGrid = o as DataGridBindableColumns;
            // Columns are cleared and refilled in Cols order. A null new value leaves them empty.
            dataGrid.Columns.Clear();
            IEnumerable<DataGridColumn> newColumns = e.NewValue as IEnumerable<DataGridColumn>;
            if (newColumns == null)
                return;
            foreach (DataGridColumn column in newColumns)
                dataGrid.Columns.Add(column);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
