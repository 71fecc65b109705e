namespace PriraVik.Shipping.ServiceAvailability.Services
{
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Shipping.ServiceAvailability;
    using System;
    using System.Collections.Generic;
    using PackageType = PriraVik.BusinessObjects.Shipping.PackageTypes;
    using ServiceType = PriraVik.BusinessObjects.Shipping.ServiceType;

    /// <summary>
    /// Provides an interface for determining whether services, packages, and other optional shipping arguments are available.
    /// </summary>
    public interface IAvailableService
    {
        /// <summary>
        /// Gets the list of special services for a given shipping combination.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<BaseENUM<SpecialServiceTypes>> GetSpecialServices(AvailabilityRequest request);

        /// <summary>
        /// Gets the package types.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<System.Enum> GetPackageTypes(AvailabilityRequest request);

        /// <summary>
        /// Gets the services.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<BaseENUM<ServiceType>> GetServices(AvailabilityRequest request);

        /// <summary>
        /// Gets the services & service options.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<ServiceOption> GetServiceOptions(AvailabilityRequest request);

        /// <summary>
        /// Gets the weight types.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<BaseENUM<WeightType>> GetWeightTypes(AvailabilityRequest request);

        /// <summary>
        /// Gets the payment types.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<BaseENUM<PaymentTypes>> GetPaymentTypes(AvailabilityRequest request);

        /// <summary>
        /// Gets the duty/tax payment types.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<BaseENUM<DutyTaxPaymentTypes>> GetDutyTaxPaymentTypes(AvailabilityRequest request);

        /// <summary>
        /// Gets the cod collection types.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<BaseENUM<CODCollectionType>> GetCODCollectionTypes(AvailabilityRequest request);

        /// <summary>
        /// Gets the dimension types.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<BaseENUM<DimensionMeasurementType>> GetDimensionTypes(AvailabilityRequest request);

        /// <summary>
        /// Gets the document allowed.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        bool GetDocumentAllowed(AvailabilityRequest request);

        /// <summary>
        /// Gets the commodity allowed.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        bool GetCommodityAllowed(AvailabilityRequest request);

        /// <summary>
        /// Gets the specific service combination constraints of the given result set.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<ServiceType> GetBlockedServiceTypes(AvailabilityRequest request);

        /// <summary>
        /// Gets the list of special service types that are blocked based on the given request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<SpecialServiceTypes> GetBlockedSpecialServiceTypes(AvailabilityRequest request);
    }

}
