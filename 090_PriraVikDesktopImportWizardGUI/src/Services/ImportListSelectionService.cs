/*
 * Turns the event-driven import group popup into a blocking call. ImportGroup queues the popup on
 * the WPF dispatcher, then polls until the ImportListSelectedEvent subscription made in the
 * constructor hands back the user's choice. The _Wait flag and _Status are the only link between
 * the two threads, so the dispatcher must be free to run the queued action while the caller waits.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.ViewModels;
using PriraVik.Desktop.ImportWizard.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Threading;
using System.Windows;
using DialogBoxPayload = PriraVik.Desktop.ImportWizard.GUI.Events.DialogBoxPayload;

namespace PriraVik.Desktop.ImportWizard.GUI.Services
{
    public class ImportListSelectionService : System.ComponentModel.INotifyPropertyChanged, IImportListSelectionService
    {
        #region service parameters

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        /// <summary>
        /// Cleared by HandleEvent and set again at the start of each ImportGroup call; the polling
        /// loop exits only when it reads false.
        /// </summary>
        private bool _Wait = true;
        private DialogBoxPayload _Status = null;
        #endregion service parameters

        #region constructor

        public ImportListSelectionService(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Status = null;

            _EventAggregator.GetEvent<ImportListSelectedEvent>().Subscribe(HandleEvent);
        }

        private void HandleEvent(DialogBoxPayload p)
        {
            // Any ImportListSelectedEvent ends a pending wait, whichever popup published it.
            _Status = p;
            _Wait = false;
        }

        #endregion constructor

        public DialogBoxPayload ImportGroup(string jobID)
        {
            _Wait = true;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                SelectImportGroupPopupViewModel popupViewModel = _Container.Resolve<SelectImportGroupPopupViewModel>();
                popupViewModel.JobID = jobID;

                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popupViewModel);
            }));
            
            // Checks every 100 ms. _Status is not reset per call, so the value returned is the
            // payload of the latest event received.
            while (_Wait)
            {
                Thread.Sleep(100);
            }

            return _Status;
        }

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
        #endregion INotifyPropertyChanged
}
