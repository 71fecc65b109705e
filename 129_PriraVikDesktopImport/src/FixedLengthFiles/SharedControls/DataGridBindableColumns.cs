/*
 * Lets a DataGrid take its columns from a bindable collection. Assigning the Cols dependency
 * property clears the grid's Columns and copies in each column of the new collection. Changes
 * inside an assigned collection only raise PropertyChanged for "Columns"; they do not copy columns
 * again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Import.FixedLengthFiles.SharedControls
{
    public class DataGridBindableColumns : DataGrid, INotifyPropertyChanged
    {
        #region Dependency Property
        /// <summary>
        /// Defaults to null, so no columns are copied until Cols is first set; ColsPropertyChanged
        /// runs on each value change.
        /// </summary>
        public static readonly DependencyProperty ColsProperty =
            DependencyProperty.Register("Cols", typeof(ObservableCollection<DataGridColumn>), typeof(DataGridBindableColumns),
                new UIPropertyMetadata(null, ColsPropertyChanged));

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
                // Reads back through GetValue after SetValue, so the handler attaches to the
                // collection now stored; on null nothing is subscribed.
                if (this.Cols != null)
                    this.Cols.CollectionChanged += Cols_CollectionChanged;
            }
        }

        private void Cols_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Columns");
        }

        public static void ColsPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DataGridBindableColumns datavGrid = o as DataGridBindableColumns;
            // Clearing comes first even when the new value is null, so a null Cols leaves no
            // columns; e.g. 3 old columns and a 2-item collection give exactly those 2.
            datavGrid.Columns.Clear();
            if (e.NewValue != null)
                foreach (DataGridColumn col in e.NewValue as IEnumerable<DataGridColumn>)
                {
                    datavGrid.Columns.Add(col);
                }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
