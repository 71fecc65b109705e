/*
 * Lets non-UI code ask the user to pick records from a table and wait for the answer.
 * SelectRecords posts a popup view model to the UI dispatcher and then blocks by polling a flag.
 * HandleSelection, subscribed to the record-selected event, stores the returned table and clears
 * the flag when the payload carries this instance's unique ID.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.Data;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    public class RecordSelection : IRecordSelection
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private string _UniqueID;
        public bool SortingEnabled { get; set; }
        public bool RecordSelectionEnabled { get; set; }

        public RecordSelection(
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger
            )
        {
            SortingEnabled = true;
            RecordSelectionEnabled = true;

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;

            // One ID per instance ties each popup's reply to the service that opened it; replies
            // carrying other IDs are ignored.
            _UniqueID = Guid.NewGuid().ToString();
            table = new DataTable();
            _EventAggregator.GetEvent<RecordSelectedEventEvent>().Subscribe(HandleSelection);

        }

        bool _wait;
        DataTable table;

        private void HandleSelection(RecordSelectedEventPayload payload)
        {
            if (payload != null && payload.UniqueID == _UniqueID)
            {
                table = payload.Table;
                _wait = false;
            }
        }

        /// <summary>
        /// Blocks the calling thread in 10 ms sleeps until a matching reply arrives, with no
        /// timeout. The popup is queued on the dispatcher, so the caller must not be the dispatcher
        /// thread; otherwise the popup never opens and the loop never ends.
        /// </summary>
        public DataTable SelectRecords(DataTable tb, IntegrationMappingTemplate mapping)
        {
            _wait = true;

            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = false;

            bg.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var model = _Container.Resolve<RecordSelectionPopupViewModel>();
                    model.SortEnabled = SortingEnabled;
                    model.SelectionEnabled = RecordSelectionEnabled;
                    model.Table = tb;
                    model.Mapping = mapping;
                    model.UniqueID = _UniqueID;
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(model);
                }));
               
            };

            bg.RunWorkerCompleted += (s, args) => {

            };

            bg.RunWorkerAsync();

            while (_wait)
            {
                System.Threading.Thread.Sleep(10);
            }

            // Returns the table carried by the matching payload, which is not necessarily the tb
            // passed in.
            return table;
        }


    }
}
