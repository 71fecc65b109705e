/*
 * Asks the user for an override code through a popup and blocks the caller until the popup answers
 * through the event aggregator. VerifyOverrideCode stamps a fresh GUID, posts popup creation to
 * the UI dispatcher and polls _Wait; passwordBack, subscribed in the constructor, stores IsValid
 * and clears _Wait only for the payload carrying the current GUID.
 */
using System;
using Microsoft.Practices.Prism.Events;
using System.Windows;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Client.Infrastructure.Events;
using System.Threading;
using System.ComponentModel;

namespace PriraVik.Desktop.Client.Services
{
    public class OverrideCodeService : IOverrideCodeBox
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        public OverrideCodeService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _Logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
            _unqiueID = Guid.NewGuid().ToString();
            _EventAggregator.GetEvent<PasswordValidInvalidEvent>().Subscribe(passwordBack);
        }

        private bool _status = false;

        private string _unqiueID = "";

        /// <summary>
        /// Payloads with another GUID belong to a different request and are ignored, so the wait
        /// keeps running.
        /// </summary>
        private void passwordBack(PasswordValidPayload p)
        {
            if (p.GUID == _unqiueID)
            {
                _status = p.IsValid;
                _Wait = false;
            }
        }

        private bool _Wait = false;

        #region IOverrideCodeBox Members

        public bool VerifyOverrideCode()
        {
            _unqiueID = Guid.NewGuid().ToString();
            _Wait = true;
            BackgroundWorker w1 = new BackgroundWorker();
            w1.DoWork += (s, args) =>
            {
                // The view model is resolved and published on the dispatcher thread; the worker
                // only queues that work and ends.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    OverrideCodePopupViewModel vm = _Container.Resolve<PriraVik.Desktop.Client.ViewModels.OverrideCodePopupViewModel>();
                    vm.PasswordGUID = _unqiueID;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }
                ));
            };
            // After the worker starts, the caller polls every 50 ms until passwordBack clears
            // _Wait.
            w1.RunWorkerAsync();
            while (_Wait) Thread.Sleep(50);
            return _status;
        }

        #endregion IOverrideCodeBox
    }
}
