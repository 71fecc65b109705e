/*
 * Offers a blocking postal-code lookup. Lookup tags a popup with a fresh GUID, opens it on the UI
 * dispatcher, then polls every 50 ms. The Selected handler waits for a PostalSearchCompletedEvent
 * carrying that GUID, stores the result and releases the wait. The methods share _guid, _Wait and
 * _Selected, so a second Lookup replaces the GUID and the first one's completion is ignored.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Databases.Events;
using System.Windows;
using System.Threading;
using System;

namespace PriraVik.Desktop.Databases.Models
{
    public class PostalCodeLookup : IPostalCodeService
    {
        private string _guid;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private PostalCodeSelected _Selected;
        private bool _Wait = false;

        public PostalCodeLookup(IEventAggregator eventaggregator, IUnityContainer container,
                     ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;


            _Selected = new PostalCodeSelected();
            _Selected.Selected = false;

            // Subscribed once for the life of the instance; Selected filters out other lookups by
            // GUID.
            _EventAggregator.GetEvent<PostalSearchCompletedEvent>().Subscribe(Selected);
        }
        
        public PostalCodeSelected Lookup(PriraVik.Client.Infrastructure.Services.PostalCodeLookup lookup)
        {
            _guid = Guid.NewGuid().ToString();
            _Wait = true;


            // BeginInvoke queues the popup without waiting, so the loop below runs while the UI
            // thread shows it; Lookup therefore has to be called off the UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var viewmodel = _Container.Resolve<PostalCodeLookupPopupViewModel>();
                viewmodel.Set(lookup, _guid);
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewmodel);
            }), null);

            while (_Wait)
            {
                Thread.Sleep(50);
            }
           
            return _Selected;
        }

        private void Selected(PostalCodeCompletion p)
        {

            // Completions with another ID are ignored and leave the wait running.
            if (p.UniqueID == _guid)
            {
                if (p.Selected)
                {
                    _Selected = new PostalCodeSelected();
                    _Selected.Selected = true;
                    // Null fields become empty; country, state and postal code are also
                    // upper-cased, e.g. " k1a 0b1 " becomes "K1A 0B1".
                    _Selected.CityName = p.CityName == null ? "" : p.CityName.Trim();
                    _Selected.CountryCode = p.CountryCode == null ? "" : p.CountryCode.Trim().ToUpper();
                    _Selected.StateCode = p.StateCode == null ? "" : p.StateCode.Trim().ToUpper();
                    _Selected.PostalCode = p.PostalCode == null ? "" : p.PostalCode.Trim().ToUpper();
                }
                else
                {
                    _Selected = new PostalCodeSelected();
                    _Selected.Selected = false;
                }

                _Wait = false;
            }
        }

    }
}
