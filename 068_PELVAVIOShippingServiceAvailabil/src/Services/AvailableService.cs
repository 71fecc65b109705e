/*
 * Answers availability questions from the IAllowedServiceTypes instance resolved when the service
 * is built. Each allowed entry carries a ServiceType and its AllowedSpecialServices. GetServices
 * clones all entries, keeps those matching the request's domestic or international scope, and
 * sorts them by description. The document and commodity checks, and the special service list, look
 * up entries by ServiceCode. The blocked-list methods return the provider's lists unchanged.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.ServiceAvailability.Models;

namespace PELVAVIO.Shipping.ServiceAvailability.Services
{
    public class AvailableService : ITNTAvailableService
    {
        #region  Ctor

        private IUnityContainer _Container = null;
        private ISettingFileProvider _SettingsDatabase = null;
        private ILogger _Logger = null;
        private IEventAggregator _EventAggregator = null;
        private IAllowedServiceTypes _AllowedServices = null;

        public AvailableService(IUnityContainer container,
                                ILogger logger)
        {
            _Container = container;
            _Logger = logger;
            // These dependencies are resolved eagerly, so they must already be registered in the
            // container when this service is resolved, or construction fails.
            _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _AllowedServices = _Container.Resolve<IAllowedServiceTypes>();
        }

        #endregion

        #region ITNTAvailableService Members

        public List<PELVAVIOServiceType> GetBlockedServiceTypes(ServiceAvailability.Models.AvailabilityRequest request)
        {
            return _AllowedServices.BlockedServiceTypes;
        }

        public List<SpecialServiceTypes> GetBlockedSpecialServiceTypes(ServiceAvailability.Models.AvailabilityRequest request)
        {
            // Returns an empty list when there is no provider or no selected service type.
            // Otherwise it returns the provider's whole blocked list, whichever service type was
            // selected.
            if (_AllowedServices == null || request.ServiceType == null)
                return new List<SpecialServiceTypes>();
            return _AllowedServices.BlockedSpecialServices;
        }

        public bool GetCommodityAllowed(ServiceAvailability.Models.AvailabilityRequest request)
        {
            var allowedTypes = _AllowedServices.AllowedTypes;
            // No selected service code counts as allowed. A code with no matching entry gives
            // false.
            if (request.ServiceType == null || string.IsNullOrEmpty(request.ServiceType.ServiceCode))
                return true;
            // Several entries may share a code, and it is enough for one of them to match. For
            // example, code "X" listed once as Document and once as Commodities passes both this
            // check and GetDocumentAllowed.
            foreach (var t in allowedTypes.Where(k => k.ServiceType.ServiceCode == request.ServiceType.ServiceCode))
            {
                if (t.ServiceType.ContentType == CommodityDocuments.Commodities)
                    return true;
            }
            return false;
        }

        public bool GetDocumentAllowed(ServiceAvailability.Models.AvailabilityRequest request)
        {
            var allowedTypes = _AllowedServices.AllowedTypes;
            if (request.ServiceType == null || string.IsNullOrEmpty(request.ServiceType.ServiceCode))
                return true;
            foreach (var t in allowedTypes.Where(k => k.ServiceType.ServiceCode == request.ServiceType.ServiceCode))
            {
                if (t.ServiceType.ContentType == CommodityDocuments.Document)
                    return true;
            }
            return false;
        }

        public List<PELVAVIOServiceType> GetServices(ServiceAvailability.Models.AvailabilityRequest request)
        {
            //  Clone List so we don't inadvertently change data
            var cloneList = new List<PELVAVIOServiceType>();
            var allowedTypes = _AllowedServices.AllowedTypes;
            foreach (var t in allowedTypes)
            {
                // Each ServiceType is cloned, so the filtering and sorting below work on copies.
                cloneList.Add(t.ServiceType.CloneObject());
            }

            //  Filter by destination type
            if (request.Domestic)
            {
                // The loop walks a snapshot array because removing items from a List while
                // enumerating that same list throws InvalidOperationException.
                var inDomesticList = cloneList.ToArray();
                foreach (var t in inDomesticList)
                {
                    // Entries marked Both pass in either branch, so they appear for domestic and
                    // international requests alike.
                    if (t.DestinationType == DestinationType.Both || t.DestinationType == DestinationType.Domestic)
                    {
                        continue;
                    }
                    cloneList.Remove(t);
                }
            }
            else
            {
                var inDomesticList = cloneList.ToArray();
                foreach (var t in inDomesticList)
                {
                    if (t.DestinationType == DestinationType.Both || t.DestinationType == DestinationType.International)
                    {
                        continue;
                    }
                    cloneList.Remove(t);
                }
            }

            // OrderBy is a stable sort, so entries with equal descriptions keep their allowed-list
            // order.
            var retVal = cloneList.OrderBy(k => k.Description).ToList();
            return retVal;
        }

        public List<BaseENUM<SpecialServiceTypes>> GetSpecialServices(ServiceAvailability.Models.AvailabilityRequest request)
        {
            List<BaseENUM<SpecialServiceTypes>> retVal = new List<BaseENUM<SpecialServiceTypes>>();

            var curType = request.ServiceType;

            var specialServices = new List<SpecialServiceTypes>();
            // The Count check guards the First call below. If no entry matches the code,
            // specialServices stays empty and the method returns an empty list. If several entries
            // match, only the first one's list is used.
            if (curType != null && _AllowedServices.AllowedTypes.Count(k => k.ServiceType.ServiceCode == curType.ServiceCode) > 0)
            {
                var t = _AllowedServices.AllowedTypes.First(km => km.ServiceType.ServiceCode == request.ServiceType.ServiceCode);
                specialServices = t.AllowedSpecialServices;
            }


            // Distinct removes enum names that share a numeric value, so each value is added at
            // most once. The order is the one Enum.GetValues returns, not the order of the allowed
            // list.
            foreach (var e in Enum.GetValues(typeof(SpecialServiceTypes)).Cast<SpecialServiceTypes>().Distinct())
            {
                var enumValue = (SpecialServiceTypes)e;

                if (specialServices.Contains(enumValue))
                {
                    // Because the description is set explicitly to the enum name, BaseENUM returns
                    // that name and not the enum's GetDescription text.
                    retVal.Add(new BaseENUM<SpecialServiceTypes>() { Description = e.ToString(), Value = enumValue });
                }
            }

            return retVal;
        }

        #endregion
    }
}
