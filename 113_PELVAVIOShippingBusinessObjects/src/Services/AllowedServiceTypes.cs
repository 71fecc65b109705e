using System.Collections.Generic;

using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PELVAVIO.Shipping.BusinessObjects.Events;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// Caches the allowed service offerings and the blocked services and special services, and
    /// refreshes them after login and whenever service types are updated.
    /// </summary>
    public class AllowedServiceTypes : IAllowedServiceTypes
    {
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IEventAggregator _EventAggregator;
        private List<PELVAVIOServiceOfferings> _Items;
        private List<SpecialServiceTypes> _BlockedSpecial;
        private List<PELVAVIOServiceType> _BlockedServices;
        private IServiceTypeList _ServiceList;

        /// <summary>
        /// Each offering is cloned on the way out, so callers can't change the cache. When nothing
        /// is loaded, an empty list comes back.
        /// </summary>
        public List<PELVAVIOServiceOfferings> AllowedTypes
        {
            get
            {
                if (_Items != null)
                {
                    List<PELVAVIOServiceOfferings> r = new List<PELVAVIOServiceOfferings>();
                    foreach (PELVAVIOServiceOfferings t in _Items)
                        r.Add(t.CloneObject());
                    return r;
                }
                else
                    return new List<PELVAVIOServiceOfferings>();
            }

        }

        /// <summary>
        /// Returns a new list, but unlike the other two properties it copies the elements without
        /// cloning them.
        /// </summary>
        public List<SpecialServiceTypes> BlockedSpecialServices
        {
            get
            {
                if (_BlockedSpecial == null)
                    return new List<SpecialServiceTypes>();
                else
                {
                    List<SpecialServiceTypes> r = new List<SpecialServiceTypes>();
                    r.AddRange(_BlockedSpecial);
                    return r;
                }
            }
        }
        public List<PELVAVIOServiceType> BlockedServiceTypes
        {
            get
            {
                if (_BlockedServices == null)
                    return new List<PELVAVIOServiceType>();
                else
                {
                    List<PELVAVIOServiceType> r = new List<PELVAVIOServiceType>();
                    foreach (PELVAVIOServiceType t in _BlockedServices)
                        r.Add(t.CloneObject());
                    return r;
                }
            }
        }


        public AllowedServiceTypes(IUnityContainer container, ILogger logger)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _ServiceList = _Container.Resolve<IServiceTypeList>();
            // The lists start empty, so every property returns an empty list until the first load
            // finishes.
            _Items = new List<PELVAVIOServiceOfferings>();
            _BlockedServices = new List<PELVAVIOServiceType>();
            _BlockedSpecial = new List<SpecialServiceTypes>();
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(Load);
            _EventAggregator.GetEvent<ServiceTypesUpdated>().Subscribe(Load);
        }

        /// <summary>
        /// The updated list in the event payload is ignored. The data is always fetched again from
        /// the service list.
        /// </summary>
        private void Load(List<PELVAVIOServiceOfferings> l)
        {
            Load("Reload");
        }

        /// <summary>
        /// This method is async void, so callers can't await it. The three fetches run one after
        /// another and replace the fields as they go, which means a reader can briefly see new
        /// offerings alongside old blocked lists. A failed fetch of the offerings or blocked special
        /// services falls back to an empty list; a failed fetch of the blocked services is logged
        /// and keeps the previous list.
        /// </summary>
        private async void Load(string s)
        {
            try
            {
                _Items = await _ServiceList.GetAsync();
            }
            catch (System.Exception ex)
            {
                _Items = new List<PELVAVIOServiceOfferings>();
            }


            try
            {
                _BlockedSpecial = await _ServiceList.GetBlockedSpecialServicesAsync();
            }
            catch (System.Exception ex)
            {
                _BlockedSpecial = new List<SpecialServiceTypes>();
            }
            // The blocked services list is replaced only when the fetch succeeds. If the fetch
            // fails, the previous list is kept.
            List<PELVAVIOServiceType> blocked = new List<PELVAVIOServiceType>();

            try
            {
                List<PELVAVIOServiceOfferings> ofers = await _ServiceList.GetBlockedAsync();
                foreach (PELVAVIOServiceOfferings m in ofers)
                {
                    blocked.Add(m.ServiceType);
                }
                _BlockedServices = blocked;
            }
            catch (System.Exception ex)
            {
                if (_Logger != null) _Logger.Log("Loading blocked service types failed: " + ex.Message, "PELVAVIO Business Objects", Priority.High, 0, TraceEventType.Error);
            }
        }
    }
}
