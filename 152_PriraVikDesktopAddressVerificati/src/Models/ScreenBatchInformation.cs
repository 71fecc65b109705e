using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// View state for one batch screen: result rows, grid columns, progress bar text and
    /// visibility, and the batch counts.
    /// </summary>
    public class ScreenBatchInformation : BaseModel
    {

        public ScreenBatchInformation()
        {
            Items = new ObservableCollection<BatchReply>();
            BatchProgressBarMessage = "Starting Batch";
            BatchProgressBarVisible = false;
            Columns = new ObservableCollection<DataGridColumn>();
            ImportValuesToExportOrPrint = new List<AdditionalExportField>();

            // Counts start as null rather than zero, so "not yet counted" stays distinct from a
            // real count of zero.
            ProcessedSuccessfulCount = null;
            ProcessedErrorCount = null;
            ProcessedNotRatedCount = null;
            ImportedRecordCount = null;
            ProcessedItemCount = null;




        }




        private int? _ImportedRecordCount;
        public int? ImportedRecordCount
        {
            get
            {
                return _ImportedRecordCount;
            }
            set
            {
                _ImportedRecordCount = value;
                // The setter's method name is "set_ImportedRecordCount", so Substring(4) drops
                // "set_" and raises the property's own name. Moving this call into a helper would
                // report the helper's name instead.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private int? _ProcessedSuccessfulCount;
        public int? ProcessedSuccessfulCount
        {
            [DebuggerStepThrough]
            get
            {
                return _ProcessedSuccessfulCount;
            }
            set
            {
                _ProcessedSuccessfulCount = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private int? _ProcessedErrorCount;
        public int? ProcessedErrorCount
        {
            [DebuggerStepThrough]
            get
            {
                return _ProcessedErrorCount;
            }
            set
            {
                _ProcessedErrorCount = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private int? _ProcessedNotRatedCount;
        public int? ProcessedNotRatedCount
        {
            [DebuggerStepThrough]
            get
            {
                return _ProcessedNotRatedCount;
            }
            set
            {
                _ProcessedNotRatedCount = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification, so assigning a new list does not
        /// update bindings.
        /// </summary>
        public List<AdditionalExportField> ImportValuesToExportOrPrint { get; set; }

        private ObservableCollection<BatchReply> _Items;
        public ObservableCollection<BatchReply> Items
        {
            [DebuggerStepThrough]
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                // This fires only when the whole collection is replaced; adds and removes are
                // reported by the ObservableCollection itself.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private string _BatchProgressBarMessage;
        public string BatchProgressBarMessage
        {
            [DebuggerStepThrough]
            get
            {
                return _BatchProgressBarMessage;
            }
            set
            {
                _BatchProgressBarMessage = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _BatchProgressBarVisible;
        public bool BatchProgressBarVisible
        {
            [DebuggerStepThrough]
            get
            {
                return _BatchProgressBarVisible;
            }
            set
            {
                _BatchProgressBarVisible = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        private int? _ProcessedItemCount;
        public int? ProcessedItemCount
        {
            [DebuggerStepThrough]
            get
            {
                return _ProcessedItemCount;
            }
            set
            {
                _ProcessedItemCount = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private ObservableCollection<DataGridColumn> _Columns;
        public ObservableCollection<DataGridColumn> Columns
        {
            [DebuggerStepThrough]
            get
            {
                return _Columns;
            }
            set
            {
                _Columns = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Raises a change for the whole Columns property when its contents change, so bindings to
        /// Columns re-read it.
        /// </summary>
        void _Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Columns");
        }

    }//End Class
}//End Namespace
