namespace PriraVik.Desktop.Tracking.Models
{
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.Tracking;
    using PriraVik.Client.Infrastructure.Events;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    /// <summary>
    ///   BatchResultsGridInformation
    /// </summary>
    public class BatchResultsGridInformation : BaseModel
    {
        /// <summary>
        /// Each setter below raises PropertyChanged here, before any handler exists; BaseModel
        /// ignores the call when nothing is attached.
        /// </summary>
        public BatchResultsGridInformation()
        {
            this.Items = new ObservableCollection<TrackReply>();
            this.BatchProgressBarMessage = "Starting Batch";
            this.BatchProgressBarVisible = false;
            this.ProcessedItemCount = 0;
            this.Columns = new ObservableCollection<DataGridColumn>();
            this.ImportValuesToExportOrPrint = new List<AdditionalExportField>();
            this.ProcessedSuccessfulCount = 0;
            this.ProcessedErrorCount = 0;
            this.ProcessedNotRatedCount = 0;
        }

        private int _ProcessedSuccessfulCount;
        public int ProcessedSuccessfulCount
        {
            [DebuggerStepThrough]
            get { return _ProcessedSuccessfulCount; }
            // The setter's method name is "set_ProcessedSuccessfulCount"; Substring(4) strips
            // "set_" to give "ProcessedSuccessfulCount". The notice follows a rename
            // automatically, but the code must stay inside a property setter. Every assignment
            // raises the notice, even when the value is unchanged.
            set { _ProcessedSuccessfulCount = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        private int _ProcessedErrorCount;
        public int ProcessedErrorCount
        {
            [DebuggerStepThrough]
            get { return _ProcessedErrorCount; }
            set { _ProcessedErrorCount = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        private int _ProcessedNotRatedCount;
        public int ProcessedNotRatedCount
        {
            [DebuggerStepThrough]
            get { return _ProcessedNotRatedCount; }
            set { _ProcessedNotRatedCount = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Plain auto-property; replacing this list raises no change notice.
        /// </summary>
        public List<AdditionalExportField> ImportValuesToExportOrPrint { get; set; }

        private ObservableCollection<TrackReply> _Items;
        public ObservableCollection<TrackReply> Items
        {
            [DebuggerStepThrough]
            get { return _Items; }
            // Replacing the collection raises a notice, while adding or removing items notifies
            // only through ObservableCollection.
            set { _Items = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        private string _BatchProgressBarMessage;
        public string BatchProgressBarMessage
        {
            [DebuggerStepThrough]
            get { return _BatchProgressBarMessage; }
            set { _BatchProgressBarMessage = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        private bool _BatchProgressBarVisible;
        public bool BatchProgressBarVisible
        {
            [DebuggerStepThrough]
            get { return _BatchProgressBarVisible; }
            set { _BatchProgressBarVisible = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        private int _ProcessedItemCount;
        public int ProcessedItemCount
        {
            [DebuggerStepThrough]
            get { return _ProcessedItemCount; }
            // It uses the same name trick as above: "set_ProcessedItemCount" becomes
            // "ProcessedItemCount".
            set { _ProcessedItemCount = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        private ObservableCollection<DataGridColumn> _Columns;
        public ObservableCollection<DataGridColumn> Columns
        {
            [DebuggerStepThrough]
            get { return _Columns; }
            set { _Columns = value; this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
    }
}
