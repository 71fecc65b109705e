using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Link.ShippingModeOptimization.Actions;
using Xunit;

namespace PriraVik.Tests.LinkPlugins
{
    public class ModeOptimizationDeliveryDateTests
    {
        // Freight's commit date counts the carrier's ground transit days, so a slow freight
        // quote no longer beats a service that arrives by the requested date.
        [Fact]
        public void Optimize_ByDeliveryDate_CountsFreightTransitDays()
        {
            DateTime ship = new DateTime(2026, 12, 7); // a Monday, no holiday that week
            ShipmentReply freight = new ShipmentReply { Service = ServiceType.TwoDayFreight };
            freight.Charges.NetCharge.NetCharge = 10m;
            freight.TransitTime.GroundTimeInTransit = 6;
            ShipmentReply twoDay = new ShipmentReply { Service = ServiceType.TwoDay };
            twoDay.Charges.NetCharge.NetCharge = 25m;
            twoDay.TransitTime.DeliveryDate = ship.AddDays(2);
            ModeOptimizationRequest request = new ModeOptimizationRequest { ShipDate = ship, DeliverDate = ship.AddDays(4) };
            request.Replies = new List<ShipmentReply> { freight, twoDay };

            Assert.Equal(ServiceType.TwoDay, new ModeOptimization().Optimize(request).Service);
        }
    }
}
