/*
 * Holds the bindable state of a batch run shown on screen: the per-item replies, the grid columns
 * used to show them, the progress-bar text and visibility, and nullable counters for imported,
 * processed, successful, error and not-rated records. Each notifying setter stores its value and
 * then calls OnPropertyChanged with its own property name, which it finds at run time by
 * reflection instead of from a string literal. Values are set from outside, and the class computes
 * nothing itself.
 */
using PriraVik.Client.Infrastructure.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;

namespace PriraVik.Data.SQLProvider.Models
{
    public class ScreenBatchInformation : BaseModel
    {
        #region INIT

        /// <summary>
        /// Counters start at null rather than zero, so a count not yet reported can be told apart
        /// from a real zero. Both collections and the export-field list start empty and non-null,
        /// and the progress bar starts hidden with its message preset.
        /// </summary>
        public ScreenBatchInformation()
        {
            Items = new ObservableCollection<SimpleBatchReply>();
            BatchProgressBarMessage = "Starting Batch";
            BatchProgressBarVisible = false;
            Columns = new ObservableCollection<DataGridColumn>();
            ImportValuesToExportOrPrint = new List<AdditionalExportField>();
            ProcessedSuccessfulCount = null;
            ProcessedErrorCount = null;
            ProcessedNotRatedCount = null;
            ImportedRecordCount = null;
            ProcessedItemCount = null;
        }
        #endregion

        #region Public Variables

        public int? ImportedRecordCount
        {
            get
            {
                return _ImportedRecordCount;
            }
            set
            {
                _ImportedRecordCount = value;
                // GetCurrentMethod returns the setter here, whose name is set_ImportedRecordCount.
                // Substring(4) drops the four-character set_ prefix and leaves ImportedRecordCount
                // as the name passed on. The same pattern in every setter below keeps the notice
                // correct if a property is renamed, at the cost of a reflection call on each set.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int? ProcessedSuccessfulCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ProcessedSuccessfulCount;
            }
            set
            {
                this._ProcessedSuccessfulCount = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int? ProcessedErrorCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ProcessedErrorCount;
            }
            set
            {
                this._ProcessedErrorCount = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int? ProcessedNotRatedCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ProcessedNotRatedCount;
            }
            set
            {
                this._ProcessedNotRatedCount = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Plain auto-property: assigning a new list raises no change notice, and List gives none
        /// for adds or removes, so nothing bound to it is told of either change.
        /// </summary>
        public List<AdditionalExportField> ImportValuesToExportOrPrint { get; set; }

        /// <summary>
        /// The setter only signals that the collection was replaced; adding or removing replies
        /// inside it is reported by the ObservableCollection's own CollectionChanged event.
        /// </summary>
        public ObservableCollection<SimpleBatchReply> Items
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string BatchProgressBarMessage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._BatchProgressBarMessage;
            }
            set
            {
                this._BatchProgressBarMessage = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool BatchProgressBarVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._BatchProgressBarVisible;
            }
            set
            {
                this._BatchProgressBarVisible = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int? ProcessedItemCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ProcessedItemCount;
            }
            set
            {
                this._ProcessedItemCount = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<DataGridColumn> Columns
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Columns;
            }
            set
            {
                this._Columns = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion


        #region Private Functions

        /// <summary>
        /// Matches the NotifyCollectionChangedEventHandler signature. When it is attached to a
        /// column collection, it turns any add, remove or reset into a change notice for the
        /// Columns property as a whole.
        /// </summary>
        private void _Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Columns");
        }

        private int? _ImportedRecordCount;
        private int? _ProcessedSuccessfulCount;
        private int? _ProcessedErrorCount;
        private int? _ProcessedNotRatedCount;
        private ObservableCollection<SimpleBatchReply> _Items;

        private string _BatchProgressBarMessage;

        private bool _BatchProgressBarVisible;

        private int? _ProcessedItemCount;

        private ObservableCollection<DataGridColumn> _Columns;

        #endregion
    }
}
