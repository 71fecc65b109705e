using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using ScaleReadEvent = PriraVik.Client.Infrastructure.Events.ScaleReadEvent;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Event handlers of the shipping screen that the other parts of the class subscribe or call.
    /// </summary>
    public partial class ShippingViewModel
    {
        /// <summary>The status-bar text of the shipping screen.</summary>
        public string ShipmentStatusMessage
        {
            get { return _ShipmentStatusMessage; }
            set { _ShipmentStatusMessage = value; OnPropertyChanged("ShipmentStatusMessage"); }
        }

        /// <summary>Shows a status text sent by any part of shipping (ShippingStatusUpdateEvent).</summary>
        private void UpdateShipmentStatusMessage(string message)
        {
            ShipmentStatusMessage = message;
        }

        /// <summary>
        /// Each poll reads the scale and hands a reading on to every screen through
        /// ScaleReadEvent; ReadScale returns null when no weight field has focus.
        /// </summary>
        private void _scaleTimer_Tick(object sender, EventArgs e)
        {
            PublishScaleReading();
        }

        /// <summary>Reads the scale at once when a screen asks for it (ScaleForceRead).</summary>
        private void ForceReadScale(string requestedBy)
        {
            PublishScaleReading();
        }

        private void PublishScaleReading()
        {
            ScaleResults rc = ReadScale();
            if (rc != null)
            {
                _eventaggregator.GetEvent<ScaleReadEvent>().Publish(rc);
            }
        }
        public bool TabInputSelected
        {
            get { return _TabInputSelected; }
            set { _TabInputSelected = value; OnPropertyChanged("TabInputSelected"); }
        }

        public bool TabCommoditesSelected
        {
            get { return _TabCommoditesSelected; }
            set { _TabCommoditesSelected = value; OnPropertyChanged("TabCommoditesSelected"); }
        }

        public bool TabDocumentsSelected
        {
            get { return _TabDocumentsSelected; }
            set { _TabDocumentsSelected = value; OnPropertyChanged("TabDocumentsSelected"); }
        }

        public bool TabCustomsSelected
        {
            get { return _TabCustomsSelected; }
            set { _TabCustomsSelected = value; OnPropertyChanged("TabCustomsSelected"); }
        }

        public bool TabShippingHistorySelected
        {
            get { return _TabShippingHistorySelected; }
            set { _TabShippingHistorySelected = value; OnPropertyChanged("TabShippingHistorySelected"); }
        }

        public bool TabShipHistoryProcessedSelected
        {
            get { return _TabShipHistoryProcessedSelected; }
            set { _TabShipHistoryProcessedSelected = value; OnPropertyChanged("TabShipHistoryProcessedSelected"); }
        }

        public bool TabShipHistoryHoldFileSelected
        {
            get { return _TabShipHistoryHoldFileSelected; }
            set { _TabShipHistoryHoldFileSelected = value; OnPropertyChanged("TabShipHistoryHoldFileSelected"); }
        }

        public bool TabBatchSuccessesSelected
        {
            get { return _TabBatchSuccessesSelected; }
            set { _TabBatchSuccessesSelected = value; OnPropertyChanged("TabBatchSuccessesSelected"); }
        }

        public bool TabBatchFailureSelected
        {
            get { return _TabBatchFailureSelected; }
            set { _TabBatchFailureSelected = value; OnPropertyChanged("TabBatchFailureSelected"); }
        }

        /// <summary>Remembers the running batch's ID, which the cancel command stops.</summary>
        private void SetBatchGUID(string batchId)
        {
            _BatchProcessingGUID = batchId;
        }

        /// <summary>Brings the named tab of the shipping screen to the front.</summary>
        private void SetShippingTab(TabNames tab)
        {
            switch (tab)
            {
                case TabNames.Input: TabInputSelected = true; break;
                case TabNames.Ship: TabShippingSelected = true; break;
                case TabNames.Commodities: TabCommoditesSelected = true; break;
                case TabNames.Document: TabDocumentsSelected = true; break;
                case TabNames.Customs: TabCustomsSelected = true; break;
                case TabNames.LTL: TabLTLSelected = true; break;
                case TabNames.Returns: TabReturnsSelected = true; break;
                case TabNames.ShippingList: TabShippingHistorySelected = true; break;
                case TabNames.ShippingListProcessed: TabShippingHistorySelected = true; TabShipHistoryProcessedSelected = true; break;
                case TabNames.ShippingListHold: TabShippingHistorySelected = true; TabShipHistoryHoldFileSelected = true; break;
                case TabNames.Batch: TabBatchSelected = true; break;
                case TabNames.BatchSuccess: TabBatchSelected = true; TabBatchSuccessesSelected = true; break;
                case TabNames.BatchFailure: TabBatchSelected = true; TabBatchFailureSelected = true; break;
            }
        }

        /// <summary>Sets the recipient's state from a code or name sent by another screen.</summary>
        private void SetStateEvent(string code)
        {
            SetState(code);
        }

        /// <summary>Sets the recipient's country from a code or name sent by another screen.</summary>
        private void SetCountryEvent(string code)
        {
            SetCountry(code);
        }

        public string BatchRowCount
        {
            get { return _BatchRowCount; }
            set { _BatchRowCount = value; OnPropertyChanged("BatchRowCount"); }
        }

        public string BatchTotalProcessed
        {
            get { return _BatchTotalProcessed; }
            set { _BatchTotalProcessed = value; OnPropertyChanged("BatchTotalProcessed"); }
        }

        public string BatchShipped
        {
            get { return _BatchShipped; }
            set { _BatchShipped = value; OnPropertyChanged("BatchShipped"); }
        }

        public string BatchShipErrors
        {
            get { return _BatchShipErrors; }
            set { _BatchShipErrors = value; OnPropertyChanged("BatchShipErrors"); }
        }

        private int _batchProcessedCount;
        private int _batchErrorCount;

        /// <summary>A new batch run starts its counters from zero.</summary>
        private void BatchStarted(string batchId)
        {
            _batchProcessedCount = 0;
            _batchErrorCount = 0;
            BatchRowCount = "0";
            ShowBatchCounts();
        }

        /// <summary>Every processed row counts once; rows that also failed count as errors.</summary>
        private void BatchRecordProcessed(BatchReply reply)
        {
            _batchProcessedCount++;
            ShowBatchCounts();
        }

        private void BatchErrorRecordProcessed(string message)
        {
            _batchErrorCount++;
            ShowBatchCounts();
        }

        /// <summary>The finished run's own totals replace the running counts, and its progress bar stops.</summary>
        private void BatchComplete(BatchCompleteEventArgs args)
        {
            if (args == null) return;
            _batchProcessedCount = args.Successes + args.Failures;
            _batchErrorCount = args.Failures;
            BatchRowCount = args.RowCount.ToString();
            ShowBatchCounts();
            BatchProgressBarVisible = false;
            if (!string.IsNullOrEmpty(args.Message)) UpdateShipmentStatusMessage(args.Message);
        }

        private void ShowBatchCounts()
        {
            BatchTotalProcessed = _batchProcessedCount.ToString();
            BatchShipErrors = _batchErrorCount.ToString();
            BatchShipped = Math.Max(0, _batchProcessedCount - _batchErrorCount).ToString();
        }
    }
}
