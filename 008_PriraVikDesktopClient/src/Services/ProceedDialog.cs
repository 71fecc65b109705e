/*
 * Shows a proceed popup with a message and caption and blocks the caller until the popup answers
 * through ProceedDialogCompleted. The ID is made once in the constructor, so every call stamps the
 * same ID on its view model, and UpdateStatus accepts any reply that carries it.
 */
using System;
using Microsoft.Practices.Prism.Events;
using System.Windows;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;

using System.Threading;
using System.ComponentModel;

namespace PriraVik.Desktop.Client.Services
{
    public class ProceedDialog : IProceedPopupService
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        private bool _status = false;

        private string _unqiueID = "";

        private bool _Wait = false;

        public ProceedDialog(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _Logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
            _unqiueID = Guid.NewGuid().ToString();
            _EventAggregator.GetEvent<ProceedDialogCompleted>().Subscribe(UpdateStatus);
        }

        private void UpdateStatus(ProceedStatus status)
        {
            // Replies with a different UniqueID leave _status and _Wait untouched.
            if (status.UniqueID == _unqiueID)
            {
                _status = status.Status;
                _Wait = false;
            }
        }

        /// <summary>
        /// message and caption are copied onto the view model unchanged.
        /// </summary>
        public bool GetProceedStatus(string message, string caption)
        {
            _Wait = true;
            BackgroundWorker w1 = new BackgroundWorker();
            w1.DoWork += (s, args) =>
            {
                // Popup creation is queued on the UI dispatcher; the worker only posts it.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ProceedPopupViewModel vm = _Container.Resolve<PriraVik.Desktop.Client.ViewModels.ProceedPopupViewModel>();
                    vm.UniqueID = _unqiueID;
                    vm.Message = message;
                    vm.Caption = caption;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }
                ));
            };
            // The caller then polls every 50 ms until UpdateStatus clears _Wait, and returns the
            // Status of that reply.
            w1.RunWorkerAsync();
            while (_Wait) Thread.Sleep(50);
            return _status;
        }
    }
}
