using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.ServiceAvailability;
using PriraVik.Shipping.ServiceAvailability.Services;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class ServiceAvailabilityTests
    {
        // The rule file that 030 ships, copied beside the tests by the build.
        private static readonly string RuleFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceAvailability") + Path.DirectorySeparatorChar;

        private static List<ServiceType> Services(string origin, string destination, params AdditionalServiceOfferings[] allowed)
        {
            AvailabilityRequest request = new AvailabilityRequest
            {
                AlternateSettingsFolder = RuleFolder,
                AllowedSubService = allowed.ToList()
            };
            request.Origin.CountryCode = origin;
            request.Destination.CountryCode = destination;
            return new AvailableService(null, null, null).GetServices(request).Select(k => k.Value).ToList();
        }

        [Fact]
        public void DomesticServicesFollowTheShippedRuleFile()
        {
            Assert.Equal(new List<ServiceType> { ServiceType.NONE, ServiceType.PriorityOvernight, ServiceType.Ground }, Services("US", "US"));
        }

        [Fact]
        public void OfferingsNarrowOrOpenTheServiceList()
        {
            // An opt-in offering adds its services; an allowed offering keeps only the services carrying it.
            Assert.Contains(ServiceType.SameDayCity, Services("US", "US", AdditionalServiceOfferings.SameDayCity));
            Assert.Equal(new List<ServiceType> { ServiceType.NONE, ServiceType.PriorityOvernight }, Services("US", "US", AdditionalServiceOfferings.OneRate));
        }

        [Fact]
        public void OriginConstraintsAndLaneDecideTheServices()
        {
            // Ground allows only the listed origins; a lane between countries reads the international options.
            Assert.DoesNotContain(ServiceType.Ground, Services("MX", "MX"));
            Assert.Equal(new List<ServiceType> { ServiceType.NONE, ServiceType.InternationalEconomy }, Services("US", "DE"));
        }
    }
}
