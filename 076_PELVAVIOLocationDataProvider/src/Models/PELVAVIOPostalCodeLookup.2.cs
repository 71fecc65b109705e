/*
 * Runs a blocking postal code lookup that asks the UI to show a popup and waits for the answer.
 * Lookup tags the request with a new GUID, queues on the dispatcher the creation of the popup view
 * model and the OpenPopupWindow publication, then polls _Wait every 50 ms. The answer arrives as
 * PELVAVIOPostalSearchCompletedEvent. Selected ignores any completion whose UniqueID differs from
 * the current GUID; otherwise it stores a normalized result and clears _Wait, which releases
 * Lookup. _guid, _Wait and _Selected are shared between the waiting thread and the event handler.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Unity;
using System.Windows;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.ComponentModel;
using System.Linq;
using PELVAVIO.Location.DataProvider.Events;
using PELVAVIO.Location.DataProvider.ViewModels;

namespace PELVAVIO.Location.DataProvider.Models
{
    /// <summary>
    /// PostalCode search Agent
    /// </summary>
    public class PELVAVIOPostalCodeLookup : IPostalCodeService
    {

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// ID of the newest request; a completion carrying any other ID is ignored.
        /// </summary>
        private string _guid;
        /// <summary>
        /// Result that Lookup returns. It starts as an unselected result and is replaced by a new
        /// object on each matching completion.
        /// </summary>
        private PostalCodeSelected _Selected;
        private bool _Wait = false;

        public PELVAVIOPostalCodeLookup(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Selected = new PostalCodeSelected();
            _Selected.Selected = false;
            // Subscribed once for the object's lifetime, so every completion reaches Selected,
            // which filters them by ID.
            _EventAggregator.GetEvent<PELVAVIOPostalSearchCompletedEvent>().Subscribe(Selected);

        }

        public PostalCodeSelected Lookup(PostalCodeLookup lookup)
        {

            // Post the Link
            _guid = Guid.NewGuid().ToString();
            // Set before the popup is requested, so the polling loop below blocks until Selected
            // clears it for this GUID.
            _Wait = true;

            //***********************************************************************
            IDispatcher dispatcher = _Container.Resolve<IDispatcher>();
            // The worker only posts to the dispatcher; DoWork returns right after BeginInvoke, and
            // the popup is built on the dispatcher thread.
            BackgroundWorker dispatchthread = new BackgroundWorker();
            dispatchthread.DoWork +=
                delegate (object s, DoWorkEventArgs args)
                {
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Here we go back to the dispatcher to open the window with the viewmodel
                        // that ativates the event onced click completed
                        PELVAVIOPostalCodeLookupPopupViewModel viewmodel = _Container.Resolve<PELVAVIOPostalCodeLookupPopupViewModel>();
                        // The GUID travels with the view model, and the popup's completion must
                        // carry it back as UniqueID to release the wait.
                        viewmodel.Set(lookup, _guid);
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewmodel);
                    }));
                };
            dispatchthread.RunWorkerAsync();

            //************************************************************************

            while (_Wait)
                System.Threading.Thread.Sleep(50);

            return _Selected;

        }
        /// <summary>
        /// For example, a completion with CountryCode " gb " and PostalCode "sw1a 1aa " gives "GB"
        /// and "SW1A 1AA". CityName is trimmed but keeps its case, and null fields become "". A
        /// completion that is not selected yields Selected = false with the other fields left
        /// unset.
        /// </summary>
        private void Selected(PELVAVIOPostalCodeCompletion p)
        {
            if (p.UniqueID == _guid)
            {
                if (p.Selected)
                {
                    _Selected = new PostalCodeSelected();
                    _Selected.Selected = true;
                    if (p.CityName == null) _Selected.CityName = ""; else _Selected.CityName = p.CityName.Trim();

                    if (p.CountryCode == null) _Selected.CountryCode = ""; else _Selected.CountryCode = p.CountryCode.Trim().ToUpper();
                    if (p.StateCode == null) _Selected.StateCode = ""; else _Selected.StateCode = p.StateCode.Trim().ToUpper();
                    if (p.PostalCode == null) _Selected.PostalCode = ""; else _Selected.PostalCode = p.PostalCode.Trim().ToUpper();
                }
                else
                {
                    _Selected = new PostalCodeSelected();
                    _Selected.Selected = false;

                }
                // Cleared last, after _Selected has been replaced, so the waiting Lookup returns
                // the new result.
                _Wait = false;
            }


        }




    }
}
