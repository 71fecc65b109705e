using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Link.ShippingModeOptimization.Actions;
using Xunit;

namespace PriraVik.Tests.LinkPlugins
{
    public class ModeOptimizationTests
    {
        private static ShipmentReply Reply(ServiceType service, decimal rate, int groundDays, DateTime delivery, bool error = false)
        {
            ShipmentReply r = new ShipmentReply { Service = service, Error = error };
            r.Charges.NetCharge.NetCharge = rate;
            r.TransitTime.GroundTimeInTransit = groundDays;
            r.TransitTime.DeliveryDate = delivery;
            return r;
        }

        [Fact]
        public void Optimize_PicksCheapestServiceWithinTheTransitDays()
        {
            DateTime ship = new DateTime(2026, 12, 7); // a Monday, no holiday that week
            ModeOptimizationRequest request = new ModeOptimizationRequest { ShipDate = ship, TransitDays = 2 };
            request.Replies = new List<ShipmentReply>
            {
                Reply(ServiceType.Ground, 10m, 4, ship),                          // cheapest, too slow
                Reply(ServiceType.TwoDay, 25m, 0, ship.AddDays(2)),
                Reply(ServiceType.StandardOvernight, 40m, 0, ship.AddDays(1)),
                Reply(ServiceType.PriorityOvernight, 5m, 0, ship.AddDays(1), true), // failed rate
            };

            ModeOptimizationReply best = new ModeOptimization().Optimize(request);

            Assert.Equal(ServiceType.TwoDay, best.Service);
            Assert.Equal(25d, best.Rate);
            Assert.Equal(ship.AddDays(2), best.CommitDate);
        }

        [Fact]
        public void Optimize_NoServiceInTime_ChoosesNone()
        {
            DateTime ship = new DateTime(2026, 12, 7);
            ModeOptimizationRequest request = new ModeOptimizationRequest { ShipDate = ship, TransitDays = 1 };
            request.Replies = new List<ShipmentReply> { Reply(ServiceType.Ground, 10m, 4, ship) };

            Assert.Equal(ServiceType.NONE, new ModeOptimization().Optimize(request).Service);
        }
    }
}
