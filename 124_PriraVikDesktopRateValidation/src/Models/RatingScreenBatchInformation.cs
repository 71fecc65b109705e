/*
 * Holds the observable state of a rating batch run for a WPF view: result rows, grid columns,
 * progress-bar text and visibility, and per-outcome counters. Each setter stores the value and
 * then raises PropertyChanged with the property name. That name is worked out from the setter's
 * own method name rather than written as a literal. The constructor assigns the notifying
 * properties through these setters, so notifications fire during construction with the starting
 * values. Extra export fields sit in a plain list that raises no notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class RatingScreenBatchInformation : BaseModel
    {
        private int _ProcessedSuccessfulCount;
        private int _ProcessedErrorCount;
        private int _ProcessedNotRatedCount;
        private ObservableCollection<BatchResultItem> _Items;
        private string _BatchProgressBarMessage;
        private bool _BatchProgressBarVisible;
        private int _ProcessedItemCount;
        private ObservableCollection<DataGridColumn> _Columns;

        /// <summary>
        /// Counters start at zero and the bar is hidden with a starting message, so a view bound
        /// before the run shows an empty, idle batch.
        /// </summary>
        public RatingScreenBatchInformation()
            : base()
        {
            Items = new ObservableCollection<BatchResultItem>();
            BatchProgressBarMessage = "Starting Batch";
            BatchProgressBarVisible = false;
            ProcessedItemCount = 0;
            Columns = new ObservableCollection<DataGridColumn>();
            ImportValuesToExportOrPrint = new List<AdditionalExportField>();
            ProcessedSuccessfulCount = 0;
            ProcessedErrorCount = 0;
            ProcessedNotRatedCount = 0;
        }

        public int ProcessedSuccessfulCount
        {
            // DebuggerStepThrough makes the debugger step over this getter, and the other getters
            // carry the same attribute.
            [DebuggerStepThrough]
            get { return _ProcessedSuccessfulCount; }
            // Inside a setter, GetCurrentMethod returns the accessor named
            // set_ProcessedSuccessfulCount. Substring(4) drops the four-character set_ prefix,
            // leaving ProcessedSuccessfulCount as the notified name, and the other setters follow
            // the same rule.
            set
            {
                // There is no equality check, so assigning the same count again still raises a
                // notification.
                _ProcessedSuccessfulCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int ProcessedErrorCount
        {
            [DebuggerStepThrough]
            get { return _ProcessedErrorCount; }
            set
            {
                _ProcessedErrorCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int ProcessedNotRatedCount
        {
            [DebuggerStepThrough]
            get { return _ProcessedNotRatedCount; }
            set
            {
                _ProcessedNotRatedCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Plain auto-property: replacing the list or adding to it notifies no binding.
        /// </summary>
        public List<AdditionalExportField> ImportValuesToExportOrPrint { get; set; }

        public ObservableCollection<BatchResultItem> Items
        {
            [DebuggerStepThrough]
            get { return _Items; }
            // Replacing the collection notifies, but adding or removing rows raises only the
            // collection's own CollectionChanged, not a PropertyChanged from this class.
            set
            {
                _Items = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string BatchProgressBarMessage
        {
            [DebuggerStepThrough]
            get { return _BatchProgressBarMessage; }
            set
            {
                _BatchProgressBarMessage = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool BatchProgressBarVisible
        {
            [DebuggerStepThrough]
            get { return _BatchProgressBarVisible; }
            set
            {
                _BatchProgressBarVisible = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int ProcessedItemCount
        {
            [DebuggerStepThrough]
            get { return _ProcessedItemCount; }
            set
            {
                _ProcessedItemCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<DataGridColumn> Columns
        {
            [DebuggerStepThrough]
            get { return _Columns; }
            set
            {
                _Columns = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        void _Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Columns));
        }
    }
}
