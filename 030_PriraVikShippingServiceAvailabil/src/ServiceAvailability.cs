/*
 * Answers availability questions for one AvailabilityRequest through an IAvailableService resolved
 * from a Unity container on each call. Each method asks the service for one kind of option and
 * copies the answer into a new List, in the order the service enumerates it. The methods share no
 * state, so they can be called in any order.
 */
using PriraVik.Shipping.ServiceAvailability;
using PriraVik.Shipping.ServiceAvailability.Services;
using Unity;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    public static class ServiceAvailability
    {
        /// <summary>
        /// The list holds each returned item's Value, one entry per item, and an empty answer gives
        /// an empty list. Resolve throws if the container has no registration for
        /// IAvailableService.
        /// </summary>
        public static List<ServiceType> GetServiceTypes(AvailabilityRequest request, IUnityContainer container)
        {
            var result = new List<ServiceType>();

            // Because the service is resolved on every call, the container's registration decides
            // whether each call gets a new or a shared instance.
            IAvailableService availableService = container.Resolve<IAvailableService>();
            var results = availableService.GetServices(request);

            foreach (var item in results)
                result.Add(item.Value);

            return result;
        }

        public static List<SpecialServiceTypes> GetSpecialServiceTypes(AvailabilityRequest request, IUnityContainer container)
        {
            var result = new List<SpecialServiceTypes>();

            IAvailableService availableService = container.Resolve<IAvailableService>();
            var results = availableService.GetSpecialServices(request);

            foreach (var item in results)
                result.Add(item.Value);

            return result;
        }

        /// <summary>
        /// Unlike the other methods, each item is added directly rather than through a Value,
        /// stored as System.Enum, so callers must cast to the concrete enum type.
        /// </summary>
        public static List<System.Enum> GetPackageTypes(AvailabilityRequest request, IUnityContainer container)
        {
            var result = new List<System.Enum>();

            IAvailableService availableService = container.Resolve<IAvailableService>();
            var results = availableService.GetPackageTypes(request);

            foreach (var item in results)
                result.Add(item);

            return result;
        }

        /// <summary>
        /// Follows the same pattern as GetServiceTypes, collecting payment types from the service's
        /// answer.
        /// </summary>
        public static List<PaymentTypes> GetPaymentTypes(AvailabilityRequest request, IUnityContainer container)
        {
            var result = new List<PaymentTypes>();

            IAvailableService availableService = container.Resolve<IAvailableService>();
            var results = availableService.GetPaymentTypes(request);

            foreach (var item in results)
                result.Add(item.Value);

            return result;
        }

        public static List<DutyTaxPaymentTypes> GetDutyTaxPaymentTypes(AvailabilityRequest request, IUnityContainer container)
        {
            var result = new List<DutyTaxPaymentTypes>();

            IAvailableService availableService = container.Resolve<IAvailableService>();
            var results = availableService.GetDutyTaxPaymentTypes(request);

            foreach (var item in results)
                result.Add(item.Value);

            return result;
        }

        public static List<CODCollectionType> GetCODCollectionTypes(AvailabilityRequest request, IUnityContainer container)
        {
            var result = new List<CODCollectionType>();

            IAvailableService availableService = container.Resolve<IAvailableService>();
            var results = availableService.GetCODCollectionTypes(request);

            foreach (var item in results)
                result.Add(item.Value);

            return result;
        }
    }
}
