/*
 * Provides a blocking postal code lookup that opens a popup and waits for the user's choice.
 * Lookup tags each request with a fresh identifier. A background worker then asks the dispatcher
 * to resolve the popup view model, set it up and publish it as an open-popup event, while the
 * caller polls a flag every 50 ms. The completion event, subscribed in the constructor, reaches
 * Selected, which normalizes the matching result into _Selected and clears the flag so Lookup can
 * return it. The flag, identifier and result are instance fields shared between the waiting thread
 * and the event handler.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.Threading;
using PELVAVIO.Location.DataProvider.Events;
using PELVAVIO.Location.DataProvider.ViewModels;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class PELVAVIOPostalCodeLookup : IPostalCodeService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private bool _Wait;
        private string _guid;
        private PostalCodeSelected _Selected;

        public PELVAVIOPostalCodeLookup(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Selected = new PostalCodeSelected();
            _Selected.Selected = false;
            // Every completion event reaches this instance, and Selected filters out the ones that
            // belong to other requests.
            _EventAggregator.GetEvent<PELVAVIOPostalSearchCompletedEvent>().Subscribe(Selected);
        }
        public PostalCodeSelected Lookup(PostalCodeLookup lookup)
        {
            _guid = Guid.NewGuid().ToString();
            _Wait = true;
            IDispatcher _dispatcher = _Container.Resolve<IDispatcher>();
            BackgroundWorker _worker = new BackgroundWorker();
            _worker.DoWork += delegate (object s, DoWorkEventArgs args)
            {

                _dispatcher.BeginInvoke((Action)delegate ()
                {
                    var _view1 = _Container.Resolve<PELVAVIOPostalCodeLookupPopupViewModel>();
                    _view1.Set(lookup, _guid);
                    ((CompositePresentationEvent<PopupViewModelBase>)_EventAggregator.GetEvent<OpenPopupWindow>()).Publish((PopupViewModelBase)_view1);
                });

            };
            _worker.RunWorkerAsync();
            // Returns only after Selected sets _Wait to false for a completion carrying this
            // request's identifier.
            while (_Wait)
                System.Threading.Thread.Sleep(50);

            return _Selected;
        }

        private void Selected(PELVAVIOPostalCodeCompletion p)
        {
            // A completion with a different UniqueID, such as one from an earlier lookup, leaves
            // both the wait flag and the result unchanged.
            if (p.UniqueID == _guid)
            {
                if (p.Selected)
                {
                    this._Selected = new PostalCodeSelected();
                    this._Selected.Selected = true;
                    // Null fields become empty strings. Country, state and postal code are also
                    // trimmed and upper-cased, so " ab1 2cd " becomes "AB1 2CD".
                    if (p.CityName == null)
                        this._Selected.CityName = "";
                    else
                        this._Selected.CityName = p.CityName.Trim();

                    if (p.CountryCode == null)
                        this._Selected.CountryCode = "";
                    else
                        this._Selected.CountryCode = p.CountryCode.Trim().ToUpper();

                    if (p.StateCode == null)
                        this._Selected.StateCode = "";
                    else
                        this._Selected.StateCode = p.StateCode.Trim().ToUpper();

                    if (p.PostalCode == null)
                        this._Selected.PostalCode = "";
                    else
                        this._Selected.PostalCode = p.PostalCode.Trim().ToUpper();
                }
                else
                {
                    // An unselected completion still ends the wait, returning a fresh result with
                    // Selected false.
                    this._Selected = new PostalCodeSelected();
                    this._Selected.Selected = false;
                }

                _Wait = false;
            }
        }
    }
}
