/*
 * Checks a module's product code and, when the stored code does not pass, asks the user for one in
 * a popup, blocking the caller until the answer arrives. Verify stamps a new GUID and queues on
 * the UI dispatcher a view model holding the module details; ProductCodeBack, subscribed in the
 * constructor, stores Activated and ends the wait only for the payload with the current GUID.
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
    public class VerifySingleProductCodeService : IVerifyProductCodeService
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        private bool _status = false;

        private string _unqiueID = "";

        private bool _Wait = false;

        public VerifySingleProductCodeService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _Logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
            _unqiueID = Guid.NewGuid().ToString();
            _EventAggregator.GetEvent<IndividualProductCodeIsValidEvent>().Subscribe(ProductCodeBack);
        }

        private void ProductCodeBack(ProductCodePayload p)
        {
            // Payloads with other IDs are ignored.
            if (p.UniqueID == _unqiueID)
            {
                _status = p.Activated ;
                _Wait = false;
            }
        }

        #region IVerifyProductCodeService Members

        /// <summary>
        /// moduleCheckDigit, moduleSoutionGUID and moduleName go onto the view model's three-digit
        /// check code, module GUID and module name.
        /// </summary>
        public bool Verify(string moduleCheckDigit, string moduleSoutionGUID, string moduleName)
        {
            // A new ID per call keeps a late reply to an earlier request from ending this one.
            _unqiueID = Guid.NewGuid().ToString();
            _Wait = true;
            BackgroundWorker w1 = new BackgroundWorker();
            w1.DoWork += (s, args) =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    VerifyAndInsertModuleProductCodePopupViewModel vm = _Container.Resolve<PriraVik.Desktop.Client.ViewModels.VerifyAndInsertModuleProductCodePopupViewModel>();
                    vm.UnqiueID = _unqiueID;
                    vm.InstallingModule = moduleName;
                    vm.InstallingModuleGUID = moduleSoutionGUID;
                    vm.InstallingModuleThreeDigitCheckCode = moduleCheckDigit;
                    // When the stored code already validates, the wait ends without a popup;
                    // LoadAndCheckProductCode sets the popup Closed, whose reply with this ID
                    // has already set _status.
                    if (vm.LoadAndCheckProductCode())
                    {
                        // _Wait is cleared from the dispatcher thread here, which ends the polling
                        // loop below.
                        _Wait = false;
                    }
                    else
                    {
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    }
                   
                }
                ));
            };
            // The caller then checks _Wait every 50 ms and returns _status once it is cleared.
            w1.RunWorkerAsync();
            while (_Wait) Thread.Sleep(50);

            return _status;
        }

        #endregion IVerifyProductCodeService
    }
}
