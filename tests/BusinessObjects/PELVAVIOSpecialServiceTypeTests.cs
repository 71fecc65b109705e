using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    public class PELVAVIOSpecialServiceTypeTests
    {
        /// <summary>
        /// The shipping screen switches off each chosen service that the picked product does not
        /// allow; a service the product allows stays chosen and is sent with its own code.
        /// </summary>
        [Fact]
        public void AChosenServiceThatTheProductAllowsStaysOn()
        {
            var services = new SpecialServices();
            services.EnhancedLiability.Enabled = true;
            services.FormalClearance.Enabled = true;

            services.DisableNotAllowedOptions(new List<SpecialServiceTypes> { SpecialServiceTypes.PELVAVIO_ENHANCED_LIABILITY, SpecialServiceTypes.PELVAVIO_FORMAL_CLEARANCE });

            Assert.True(services.EnhancedLiability.Enabled);
            Assert.True(services.FormalClearance.Enabled);
            Assert.Equal(new[] { "EL", "FC" }, services.AppliedSpecialServiceCodes);
        }
    }
}
