/*
 * Chooses the cheapest carrier service from a set of rated shipment replies, limited either by a
 * maximum number of transit days or by a latest acceptable delivery date. Optimize reads a
 * ModeOptimizationRequest and calls one of two GetOptimizedService overloads. Each overload turns
 * every error-free ShipmentReply into a ModeOptimizationReply holding rate, service, commit date
 * and transit days. For the freight, ground and first-overnight services the three
 * holiday-and-weekend helpers compute the commit date locally through ref parameters. The other
 * listed services use the carrier's own delivery date. The lowest qualifying rate wins; otherwise
 * a default reply comes back.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.Actions
{
    /// <summary>
    /// Marked [Serializable] so the runtime serialization formatters can persist these options;
    /// every property starts from the value set in the constructor.
    /// </summary>
    [Serializable()]
    public class ModeOptimizationSettings
    {
        
        public bool DisplayWaitDialog { get; set; }
        public OptimizationType OptimizeType { get; set; }
        public String OptimizationDataField { get; set; }
        public String OptimizationStatusField { get; set; }
        public RateEngineToUse RatingEngine { get; set; }
        public List<ServiceItem> Services { get; set; }
        public ModeOptimizationSettings()
        {
            DisplayWaitDialog = true;
            OptimizeType = OptimizationType.None;
            OptimizationStatusField = "Integration Key 01";
            OptimizationDataField = "Integration Key 25";
            RatingEngine = RateEngineToUse.FSMS;
            // Services starts as an empty list rather than null, so callers can add entries
            // without a null check.
            Services = new List<ServiceItem>();
        }
    }

    /// <summary>
    /// Input to Optimize. TransitDays and DeliverDate choose which constraint applies: a positive
    /// TransitDays takes precedence, and DeliverDate is consulted only when TransitDays is zero or
    /// negative.
    /// </summary>
    public class ModeOptimizationRequest
    {
        /// <summary>
        /// Carrier replies to choose from; entries whose Error flag is set are skipped and never
        /// become candidates.
        /// </summary>
        public List<ShipmentReply> Replies { get; set; }
        public DateTime ShipDate { get; set; }
        public DateTime DeliverDate { get; set; }
        public int TransitDays { get; set; }

        /// <summary>
        /// Both dates start at DateTime.Now and TransitDays at 0, so an unmodified request meets
        /// neither branch in Optimize and yields the default reply.
        /// </summary>
        public ModeOptimizationRequest()
        {
            this.Replies = new List<ShipmentReply>();
            this.ShipDate = DateTime.Now;
            this.DeliverDate = DateTime.Now;
            this.TransitDays = 0;
        }
    }

    /// <summary>
    /// Result of Optimize. The constructor values (zero rate, Service NONE, 999 transit days and a
    /// fixed early commit date) are what comes back when no candidate qualifies or no constraint
    /// was given.
    /// </summary>
    public class ModeOptimizationReply
    {
        public double Rate { get; set; }
        public DateTime CommitDate { get; set; }
        public ServiceType Service { get; set; }
        public int TransitDays { get; set; }
        public ModeOptimizationReply()
        {
            this.Rate = 0.00;
            this.CommitDate = new DateTime(1900, 1, 1);
            this.Service = ServiceType.NONE;
            this.TransitDays = 999;
        }
    }

    /// <summary>
    /// Holds no state: every call builds its own candidate and holiday lists, so one instance can
    /// serve request after request.
    /// </summary>
    public class ModeOptimization
    {
        /// <summary>
        /// Sends the request to a constraint-specific search, checking the transit-day limit first
        /// and then the delivery date. Both paths pass the ship date with its time of day stripped,
        /// so the helpers' date arithmetic and holiday comparisons work on midnight values.
        /// </summary>
        public ModeOptimizationReply Optimize(ModeOptimizationRequest request)
        {
            ModeOptimizationReply r = new ModeOptimizationReply();
            // A TransitDays of 0 or less means no transit limit was given.
            if (request.TransitDays > 0)
            {
                // With a limit of 3, every candidate whose computed transit count is at most 3
                // competes on rate.
                r = GetOptimizedService(request.Replies, request.ShipDate.Date, request.TransitDays);
            }
            else if (request.DeliverDate >= request.ShipDate.AddDays(1))
            {
                // Reached only when DeliverDate is at least one full day after the ShipDate
                // timestamp, with time of day included. For example, a ship time of 10:00 and a
                // delivery time of 09:00 the next day fails that test, so the default reply is
                // returned. Only the date part is passed on.
                r = GetOptimizedService(request.Replies, request.ShipDate.Date, request.DeliverDate.Date);
            }
            // r is still the fresh default reply when neither branch ran.
            return r;
        }

        /// <summary>
        /// Transit-limit search. A first pass converts each error-free reply into a candidate. A
        /// second pass keeps the cheapest candidate whose TransitDays does not exceed the limit.
        /// </summary>
        private ModeOptimizationReply GetOptimizedService(List<ShipmentReply> replies, DateTime shipDate, Int32 transitDays)
        {
            ModeOptimizationReply reply = new ModeOptimizationReply();
            List<ModeOptimizationReply> replies1 = new List<ModeOptimizationReply>();
            // dDelivery and iTransitDays go back to these starting values after every candidate. A
            // service absent from the switch therefore keeps zero transit days and a commit date
            // equal to the ship date.
            DateTime dDelivery = shipDate;
            Int32 iTransitDays = 0;

            foreach (ShipmentReply r in replies)
            {
                if (!r.Error)
                {
                    switch (r.Service)
                    {
                        // Both freight services go through GetSPTransitDays, starting from the
                        // ground transit count. dDelivery equals shipDate here, so the helper
                        // computes its own first end date as shipDate plus that count.
                        case ServiceType.OneDayFreight:
                        case ServiceType.TwoDayFreight:
                            iTransitDays = r.TransitTime.GroundTimeInTransit;
                            GetSPTransitDays(shipDate, ref dDelivery, ref iTransitDays);
                            break;
                        case ServiceType.Ground:
                            // Ground also starts from the carrier's ground transit count; its
                            // helper overwrites the incoming delivery date before using it.
                            iTransitDays = r.TransitTime.GroundTimeInTransit;
                            GetGroundTransitDays(shipDate, ref dDelivery, ref iTransitDays);
                            break;
                        case ServiceType.FirstOvernight:
                            // FirstOvernight also starts from the ground transit count, adjusted
                            // by the FHD helper's own holiday list and its Saturday-based weekend
                            // test.
                            iTransitDays = r.TransitTime.GroundTimeInTransit;
                            GetFHDTransitDays(shipDate, ref dDelivery, ref iTransitDays);
                            break;
                        case ServiceType.PriorityOvernight:
                            // These services take the carrier's delivery date as the commit date.
                            // Transit days are calendar days between the two dates, weekends
                            // included, so a Friday ship and a Monday delivery count 3.
                            dDelivery = r.TransitTime.DeliveryDate;
                            iTransitDays = (r.TransitTime.DeliveryDate.Date - shipDate.Date).Days;
                            break;
                        case ServiceType.ExpressSaver:
                        case ServiceType.StandardOvernight:
                            dDelivery = r.TransitTime.DeliveryDate;
                            iTransitDays = (r.TransitTime.DeliveryDate.Date - shipDate.Date).Days;
                            break;
                        case ServiceType.TwoDay:
                        case ServiceType.TwoDayAM:
                        case ServiceType.ThreeDayFreight:
                            // Same carrier-date rule as the overnight cases above; no local
                            // holiday or weekend adjustment applies.
                            dDelivery = r.TransitTime.DeliveryDate;
                            iTransitDays = (r.TransitTime.DeliveryDate.Date - shipDate.Date).Days;
                            break;
                    }
                    reply.CommitDate = dDelivery;
                    reply.TransitDays = iTransitDays;
                    // The rate comes from the reply's net charge, converted to double for
                    // comparison.
                    reply.Rate = (double)r.Charges.NetCharge.NetCharge;
                    reply.Service = r.Service;

                    // A new object is created after each Add so that list entries do not share one
                    // instance. Reusing reply would make every entry show the values of the last
                    // candidate written.
                    replies1.Add(reply);
                    reply = new ModeOptimizationReply();
                    iTransitDays = 0;
                    dDelivery = shipDate;
                }
            }
            // The starting best rate sits above any expected rate. A candidate must be strictly
            // cheaper than the current best, so on equal rates the earlier reply in list order is
            // kept. A rate of 9999999 or more is never chosen.
            double currRate = 9999999;
            foreach (ModeOptimizationReply rpl in replies1)
            {
                // The transit limit filters and the rate picks. With a limit of 2 and candidates
                // (Ground, 3 days, 12.00) and (TwoDay, 2 days, 25.00), only TwoDay passes and is
                // returned despite costing more.
                if (rpl.TransitDays <= transitDays && rpl.Rate < currRate)
                {
                    reply = rpl;
                    currRate = rpl.Rate;
                }
            }
            // If no candidate passed, reply is the default object created after the last
            // candidate, or at entry when there were none, and it carries Service NONE.
            return reply;
        }


        /// <summary>
        /// Delivery-date search. It runs the same candidate pass as the transit-limit overload,
        /// with two differences. dDelivery starts at the requested date, which changes how far the
        /// SP and FHD helpers scan for holidays. The filter compares commit dates with the
        /// requested date instead of counting days.
        /// </summary>
        private ModeOptimizationReply GetOptimizedService(List<ShipmentReply> replies, DateTime shipDate, DateTime requestedDeliveryDate)
        {
            ModeOptimizationReply reply = new ModeOptimizationReply();
            List<ModeOptimizationReply> replies1 = new List<ModeOptimizationReply>();
            // Starting at the requested date lets GetSPTransitDays and GetFHDTransitDays scan
            // holidays up to that date on their first pass. A service missing from the switch gets
            // the requested date itself as its commit date, so it passes the filter.
            DateTime dDelivery = requestedDeliveryDate;
            Int32 iTransitDays = 0;

            foreach (ShipmentReply r in replies)
            {
                if (!r.Error)
                {
                    switch (r.Service)
                    {
                        // iTransitDays enters as the carrier's ground transit count. The helper
                        // adds the holidays from ship date to the requested date, then one day if
                        // the weekend test fires. The commit date becomes shipDate plus that count.
                        // For example, a Monday ship date with 3 ground days, a Friday request and
                        // no holidays gives 3 days and a Thursday commit.
                        case ServiceType.OneDayFreight:
                        case ServiceType.TwoDayFreight:
                            iTransitDays = r.TransitTime.GroundTimeInTransit;
                            GetSPTransitDays(shipDate, ref dDelivery, ref iTransitDays);
                            break;
                        case ServiceType.Ground:
                            // The ground helper recomputes its end date from shipDate, so the
                            // requested date plays no part for this service.
                            iTransitDays = r.TransitTime.GroundTimeInTransit;
                            GetGroundTransitDays(shipDate, ref dDelivery, ref iTransitDays);
                            break;
                        case ServiceType.FirstOvernight:
                            // For FirstOvernight, the first holiday pass reaches the requested
                            // date whenever that date lies after shipDate.
                            iTransitDays = r.TransitTime.GroundTimeInTransit;
                            GetFHDTransitDays(shipDate, ref dDelivery, ref iTransitDays);
                            break;
                        case ServiceType.PriorityOvernight:
                            // Carrier-supplied dates are used unchanged as commit dates in this
                            // and the next two cases.
                            dDelivery = r.TransitTime.DeliveryDate;
                            iTransitDays = (r.TransitTime.DeliveryDate.Date - shipDate.Date).Days;
                            break;
                        case ServiceType.ExpressSaver:
                        case ServiceType.StandardOvernight:
                            dDelivery = r.TransitTime.DeliveryDate;
                            iTransitDays = (r.TransitTime.DeliveryDate.Date - shipDate.Date).Days;
                            break;
                        case ServiceType.TwoDay:
                        case ServiceType.TwoDayAM:
                        case ServiceType.ThreeDayFreight:
                            dDelivery = r.TransitTime.DeliveryDate;
                            iTransitDays = (r.TransitTime.DeliveryDate.Date - shipDate.Date).Days;
                            break;
                    }
                    reply.CommitDate = dDelivery;
                    reply.TransitDays = iTransitDays;
                    reply.Rate = (double)r.Charges.NetCharge.NetCharge;
                    reply.Service = r.Service;

                    replies1.Add(reply);
                    // A fresh object is created per candidate, and both working values return to
                    // their starting state before the next reply.
                    reply = new ModeOptimizationReply();
                    dDelivery = requestedDeliveryDate;
                    iTransitDays = 0;
                }
            }
            // Same strict less-than selection as the other overload: ties keep the first reply
            // seen, and nothing at or above this rate is picked.
            double currRate = 9999999;
            foreach (ModeOptimizationReply rpl in replies1)
            {
                // requestedDeliveryDate is a midnight value, and helper commit dates are shipDate
                // plus whole days. For those services this is therefore a day-level test, and a
                // commit on the requested day qualifies.
                if (rpl.CommitDate <= requestedDeliveryDate && rpl.Rate < currRate)
                {
                    reply = rpl;
                    currRate = rpl.Rate;
                }
            }
            return reply;
        }


        /// <summary>
        /// Adjusts a ground transit count for holidays and a weekend, then sets deliveryDate to
        /// shipDate plus the result. Both parameters are outputs, and the incoming deliveryDate is
        /// overwritten before use. shipDate should be a midnight value, because holidays are
        /// midnight dates compared inclusively.
        /// </summary>
        public void GetGroundTransitDays(DateTime shipDate, ref DateTime deliveryDate, ref Int32 transitDays)
        {
            // The holiday list is rebuilt on every call. Ship dates past its last entry get
            // weekend handling only.
            List<DateTime> holidaysList = new List<DateTime>();
            Boolean holidayAdded = false;

            holidaysList.Add(new DateTime(2016, 09, 5));
           holidaysList.Add(new DateTime(2016, 11, 24));   
holidaysList.Add(new DateTime(2016, 12, 26));    holidaysList.Add(new DateTime(2017, 1, 2));    holidaysList.Add(new DateTime(2017, 5, 29));    holidaysList.Add(new DateTime(2017, 7, 4));    holidaysList.Add(new DateTime(2017, 9, 4));    holidaysList.Add(new DateTime(2017, 11, 23));    holidaysList.Add(new DateTime(2017, 12, 25));    holidaysList.Add(new DateTime(2018, 1, 1));    holidaysList.Add(new DateTime(2018, 5, 28));    holidaysList.Add(new DateTime(2018, 7, 4));    holidaysList.Add(new DateTime(2018, 9, 3)); 
  holidaysList.Add(new DateTime(2018, 11, 22));    holidaysList.Add(new DateTime(2018, 12, 25));    holidaysList.Add(new DateTime(2019, 1, 1));    holidaysList.Add(new DateTime(2019, 5, 27));    holidaysList.Add(new DateTime(2019, 7, 4));    holidaysList.Add(new DateTime(2019, 9, 2));    holidaysList.Add(new DateTime(2019, 11, 28));    holidaysList.Add(new DateTime(2019, 12, 25));    holidaysList.Add(new DateTime(2020, 1, 1));    holidaysList.Add(new DateTime(2020, 5, 25));    holidaysList.Add(new DateTime(2020, 7, 6));    holidaysList.Add(new DateTime(2020, 9, 7));    holidaysList.Add(new DateTime(2020, 11, 26));    holidaysList.Add(new DateTime(2020, 12, 25));    holidaysList.Add(new DateTime(2021, 1, 1));    holidaysList.Add(new DateTime(2021, 5, 31));    holidaysList.Add(new DateTime(2021, 7, 5));    holidaysList.Add(new DateTime(2021, 9, 6));    holidaysList.Add(new DateTime(2021, 11, 25));    holidaysList.Add(new DateTime(2021, 12, 24));    holidaysList.Add(new DateTime(2021, 12, 31));    holidaysList.Add(new DateTime(2022, 5, 30));    holidaysList.Add(new DateTime(2022, 7, 4));    holidaysList.Add(new DateTime(2022, 9, 5));    holidaysList.Add(new DateTime(2022, 11, 24));    holidaysList.Add(new DateTime(2022, 12, 26));    holidaysList.Add(new DateTime(2023, 1, 2));    holidaysList.Add(new DateTime(2023, 5, 29));    holidaysList.Add(new DateTime(2023, 7, 4));    holidaysList.Add(new DateTime(2023, 9, 4));    holidaysList.Add(new DateTime(2023, 11, 23));    holidaysList.Add(new DateTime(2023, 12, 25));    holidaysList.Add(new DateTime(2024, 1, 1));    holidaysList.Add(new DateTime(2024, 5, 27));    holidaysList.Add(new DateTime(2024, 7, 4));    holidaysList.Add(new DateTime(2024, 9, 2));    holidaysList.Add(new DateTime(2024, 11, 28));    holidaysList.Add(new DateTime(2024, 12, 25));    holidaysList.Add(new DateTime(2025, 1, 1));    holidaysList.Add(new DateTime(2025, 5, 26));    holidaysList.Add(new DateTime(2025, 7, 4));    holidaysList.Add(new DateTime(2025, 9, 1));    holidaysList.Add(new DateTime(2025, 11, 27));    holidaysList.Add(new DateTime(2025, 12, 25));    holidaysList.Add(new DateTime(2026, 1, 1));    holidaysList.Add(new DateTime(2026, 5, 25));    holidaysList.Add(new DateTime(2026, 7, 4));    holidaysList.Add(new DateTime(2026, 9, 7));    holidaysList.Add(new DateTime(2026, 11, 26));    holidaysList.Add(new DateTime(2026, 12, 25));    holidaysList.Add(new DateTime(2027, 1, 1));    holidaysList.Add(new DateTime(2027, 5, 31));    holidaysList.Add(new DateTime(2027, 7, 5));    holidaysList.Add(new DateTime(2027, 9, 6));    holidaysList.Add(new DateTime(2027, 11, 25));    holidaysList.Add(new DateTime(2027, 12, 24));    holidaysList.Add(new DateTime(2027, 12, 31));    holidaysList.Add(new DateTime(2028, 5, 29));    holidaysList.Add(new DateTime(2028, 7, 4));    holidaysList.Add(new DateTime(2028, 9, 4));    holidaysList.Add(new DateTime(2028, 11, 23));    holidaysList.Add(new DateTime(2028, 12, 25));    holidaysList.Add(new DateTime(2029, 1, 1));    holidaysList.Add(new DateTime(2029, 5, 28));    holidaysList.Add(new DateTime(2029, 7, 4));    holidaysList.Add(new DateTime(2029, 9, 3));    holidaysList.Add(new DateTime(2029, 11, 22));    holidaysList.Add(new DateTime(2029, 12, 25));    holidaysList.Add(new DateTime(2030, 1, 1));    holidaysList.Add(new DateTime(2030, 5, 27));    holidaysList.Add(new DateTime(2030, 7, 4));    holidaysList.Add(new DateTime(2030, 9, 2));    holidaysList.Add(new DateTime(2030, 11, 28));    holidaysList.Add(new DateTime(2030, 12, 25));    holidaysList.Add(new DateTime(2031, 1, 1));    holidaysList.Add(new DateTime(2031, 5, 26));    holidaysList.Add(new DateTime(2031, 7, 4));    holidaysList.Add(new DateTime(2031, 9, 1));    holidaysList.Add(new DateTime(2031, 11, 27));    holidaysList.Add(new DateTime(2031, 12, 25));
            // First end date, from the unadjusted count.
            deliveryDate = shipDate.AddDays(transitDays);
            // Each holiday in the inclusive range from shipDate to that end date adds one day.
            // List order does not matter because every entry is tested.
            for (int i = 0; i < holidaysList.Count; i++)
            {
                if (holidaysList[i] >= shipDate && holidaysList[i] <= deliveryDate)
                {
                    transitDays = transitDays + 1;
                    holidayAdded = true;
                }
            }
            // DayOfWeek counts Sunday as 0 through Saturday as 6, so the sum passes Friday's 5
            // when the span runs beyond Friday. Thursday plus 2 gives 6, which adds 2 to make 4
            // and ends on Monday. The two days are added once however long the span: Monday plus
            // 10 gives 11 and yields 12.
            if ((Int32)(shipDate.DayOfWeek + transitDays) > (Int32)DayOfWeek.Friday)
            {
                transitDays = transitDays + 2;
            }
            // The end date is recomputed so the second holiday pass covers days pushed out by the
            // weekend step.
            deliveryDate = shipDate.AddDays(transitDays);
            // The second pass runs only when the first found no holiday. For example, a Thursday
            // ship of 2 days with no holiday from Thursday to Saturday becomes Monday after the
            // weekend step. A Monday holiday found here then makes 5 days and a Tuesday delivery.
            // When the first pass matched, the extended range is not rechecked.
            if (!holidayAdded)
            {
                for (int i = 0; i < holidaysList.Count; i++)
                {
                    if (holidaysList[i] >= shipDate && holidaysList[i] <= deliveryDate)
                        transitDays = transitDays + 1;
                }
            }
            // Final end date. The second pass's count goes straight into it without another
            // weekend test.
            deliveryDate = shipDate.AddDays(transitDays);
        }

        /// <summary>
        /// Same holiday-then-weekend adjustment as GetGroundTransitDays, with its own holiday list
        /// and two differences. An incoming deliveryDate after shipDate is kept as the end of the
        /// first holiday pass. The weekend test compares against Saturday instead of Friday.
        /// </summary>
        public void GetFHDTransitDays(DateTime shipDate, ref DateTime deliveryDate, ref Int32 transitDays)
        {
            List<DateTime> holidaysList = new List<DateTime>();
            Boolean holidayAdded = false;
            Int32 origTransitDays = transitDays;

           holidaysList.Add(new DateTime(2016, 9, 5));  holidaysList.Add(new DateTime(2016, 11, 24));  holidaysList.Add(new DateTime(2016, 12, 24));  holidaysList.Add(new DateTime(2017, 1, 3));  holidaysList.Add(new DateTime(2017, 5, 29));  holidaysList.Add(new DateTime(2017, 7, 4));  holidaysList.Add(new DateTime(2017, 9, 4));  holidaysList.Add(new DateTime(2017, 11, 23));  holidaysList.Add(new DateTime(2017, 12, 25));  holidaysList.Add(new DateTime(2018, 1, 1));  holidaysList.Add(new DateTime(2018, 5, 28));  holidaysList.Add(new DateTime(2018, 7, 4));  holidaysList.Add(new DateTime(2018, 9, 3)); 
  holidaysList.Add(new DateTime(2018, 11, 22));  holidaysList.Add(new DateTime(2018, 12, 25));  holidaysList.Add(new DateTime(2019, 1, 1));  holidaysList.Add(new DateTime(2019, 5, 27));  holidaysList.Add(new DateTime(2019, 7, 4));  holidaysList.Add(new DateTime(2019, 9, 2));  holidaysList.Add(new DateTime(2019, 11, 28));  holidaysList.Add(new DateTime(2019, 12, 25));  holidaysList.Add(new DateTime(2020, 1, 1));  holidaysList.Add(new DateTime(2020, 5, 25));  holidaysList.Add(new DateTime(2020, 7, 4));  holidaysList.Add(new DateTime(2020, 9, 7));  holidaysList.Add(new DateTime(2020, 11, 26));  holidaysList.Add(new DateTime(2020, 12, 25));  holidaysList.Add(new DateTime(2021, 1, 1));  holidaysList.Add(new DateTime(2021, 5, 31));  holidaysList.Add(new DateTime(2021, 7, 5));  holidaysList.Add(new DateTime(2021, 9, 6));  holidaysList.Add(new DateTime(2021, 11, 25));  holidaysList.Add(new DateTime(2021, 12, 25));  holidaysList.Add(new DateTime(2022, 1, 1));  holidaysList.Add(new DateTime(2022, 5, 30));  holidaysList.Add(new DateTime(2022, 7, 5));  holidaysList.Add(new DateTime(2022, 9, 5));  holidaysList.Add(new DateTime(2022, 11, 24));  holidaysList.Add(new DateTime(2022, 12, 26));  holidaysList.Add(new DateTime(2023, 1, 2));  holidaysList.Add(new DateTime(2023, 5, 29));  holidaysList.Add(new DateTime(2023, 7, 4));  holidaysList.Add(new DateTime(2023, 9, 4));  holidaysList.Add(new DateTime(2023, 11, 23));  holidaysList.Add(new DateTime(2023, 12, 26));  holidaysList.Add(new DateTime(2024, 1, 2));  holidaysList.Add(new DateTime(2024, 5, 27));  holidaysList.Add(new DateTime(2024, 7, 4));  holidaysList.Add(new DateTime(2024, 9, 2));  holidaysList.Add(new DateTime(2024, 11, 28));  holidaysList.Add(new DateTime(2024, 12, 25));  holidaysList.Add(new DateTime(2025, 1, 1));  holidaysList.Add(new DateTime(2025, 5, 26));  holidaysList.Add(new DateTime(2025, 7, 4));  holidaysList.Add(new DateTime(2025, 9, 1));  holidaysList.Add(new DateTime(2025, 11, 27));  holidaysList.Add(new DateTime(2025, 12, 25));  holidaysList.Add(new DateTime(2026, 1, 1));  holidaysList.Add(new DateTime(2026, 5, 25));  holidaysList.Add(new DateTime(2026, 7, 4));  holidaysList.Add(new DateTime(2026, 9, 7));  holidaysList.Add(new DateTime(2026, 11, 26));  holidaysList.Add(new DateTime(2026, 12, 25));  holidaysList.Add(new DateTime(2027, 1, 1));  holidaysList.Add(new DateTime(2027, 5, 31));  holidaysList.Add(new DateTime(2027, 7, 3));  holidaysList.Add(new DateTime(2027, 9, 6));  holidaysList.Add(new DateTime(2027, 11, 25));  holidaysList.Add(new DateTime(2027, 12, 24));  holidaysList.Add(new DateTime(2027, 12, 31));  holidaysList.Add(new DateTime(2028, 5, 29));  holidaysList.Add(new DateTime(2028, 7, 4));  holidaysList.Add(new DateTime(2028, 9, 4));  holidaysList.Add(new DateTime(2028, 11, 23));  holidaysList.Add(new DateTime(2028, 12, 26));  holidaysList.Add(new DateTime(2029, 1, 2));  holidaysList.Add(new DateTime(2029, 5, 28));  holidaysList.Add(new DateTime(2029, 7, 4));  holidaysList.Add(new DateTime(2029, 9, 3));  holidaysList.Add(new DateTime(2029, 11, 22));  holidaysList.Add(new DateTime(2029, 12, 25));  holidaysList.Add(new DateTime(2030, 1, 1));  holidaysList.Add(new DateTime(2030, 5, 27));  holidaysList.Add(new DateTime(2030, 7, 4));  holidaysList.Add(new DateTime(2030, 9, 2));  holidaysList.Add(new DateTime(2030, 11, 28));  holidaysList.Add(new DateTime(2030, 12, 25));  holidaysList.Add(new DateTime(2031, 1, 1));  holidaysList.Add(new DateTime(2031, 5, 26));  holidaysList.Add(new DateTime(2031, 7, 4));  holidaysList.Add(new DateTime(2031, 9, 1));  holidaysList.Add(new DateTime(2031, 11, 27));  holidaysList.Add(new DateTime(2031, 12, 25));
            
            // When the caller passes a date on or before shipDate, as the transit-limit search
            // does, the first pass uses shipDate plus the transit count. Otherwise it scans up to
            // the caller's date, such as a requested delivery date.
            if (deliveryDate <= shipDate)
            {
                deliveryDate = shipDate.AddDays(transitDays);
            }
            for (int i = 0; i < holidaysList.Count; i++)
            {
                if (holidaysList[i] >= shipDate && holidaysList[i] <= deliveryDate)
                {
                    transitDays = transitDays + 1;
                    holidayAdded = true;
                }
            }
            // The sum must exceed Saturday's 6. Friday (5) plus 1 gives 6, so nothing is added and
            // delivery falls on Saturday. Friday plus 2 gives 7, which adds 2 to make 4 and ends
            // on Tuesday.
            if ((Int32)(shipDate.DayOfWeek + transitDays) > (Int32)DayOfWeek.Saturday)
            {
                transitDays = transitDays + 2;
            }
            deliveryDate = shipDate.AddDays(transitDays);
            // As in the ground helper, the adjusted range is rescanned only when the first pass
            // found no holiday.
            if (!holidayAdded)
            {
                for (int i = 0; i < holidaysList.Count; i++)
                {
                    if (holidaysList[i] >= shipDate && holidaysList[i] <= deliveryDate)
                        transitDays = transitDays + 1;
                }
            }
            // Final end date from the adjusted count, overwriting whatever date the caller passed
            // in.
            deliveryDate = shipDate.AddDays(transitDays);
        }

        /// <summary>
        /// Same structure as GetFHDTransitDays, with its own, longer holiday list; its weekend step
        /// adds a single day instead of two.
        /// </summary>
        public void GetSPTransitDays(DateTime shipDate, ref DateTime deliveryDate, ref Int32 transitDays)
        {
            List<DateTime> holidaysList = new List<DateTime>();
            Boolean holidayAdded = false;
            
            holidaysList.Add(new DateTime(2016, 9, 5));  holidaysList.Add(new DateTime(2016, 10, 10));  holidaysList.Add(new DateTime(2016, 11, 11));  holidaysList.Add(new DateTime(2016, 11, 24));  holidaysList.Add(new DateTime(2016, 12, 26));  holidaysList.Add(new DateTime(2017, 1, 2));  holidaysList.Add(new DateTime(2017, 1, 16));  holidaysList.Add(new DateTime(2017, 2, 20));  holidaysList.Add(new DateTime(2017, 5, 29));  holidaysList.Add(new DateTime(2017, 7, 4));  holidaysList.Add(new DateTime(2017, 9, 4));  holidaysList.Add(new DateTime(2017, 10, 9));  holidaysList.Add(new DateTime(2017, 11, 10));  holidaysList.Add(new DateTime(2017, 11, 23));  holidaysList.Add(new DateTime(2017, 12, 25));  holidaysList.Add(new DateTime(2018, 1, 1));  holidaysList.Add(new DateTime(2018, 1, 15));  holidaysList.Add(new DateTime(2018, 2, 19));  holidaysList.Add(new DateTime(2018, 5, 28));  holidaysList.Add(new DateTime(2018, 7, 4));  holidaysList.Add(new DateTime(2018, 9, 3)); 
  holidaysList.Add(new DateTime(2018, 10, 8));  holidaysList.Add(new DateTime(2018, 11, 12));  holidaysList.Add(new DateTime(2018, 11, 22));  holidaysList.Add(new DateTime(2018, 12, 25));  holidaysList.Add(new DateTime(2019, 1, 1));  holidaysList.Add(new DateTime(2019, 1, 21));  holidaysList.Add(new DateTime(2019, 2, 18));  holidaysList.Add(new DateTime(2019, 5, 27));  holidaysList.Add(new DateTime(2019, 7, 4));  holidaysList.Add(new DateTime(2019, 9, 2));  holidaysList.Add(new DateTime(2019, 10, 14));  holidaysList.Add(new DateTime(2019, 11, 11));  holidaysList.Add(new DateTime(2019, 11, 28));  holidaysList.Add(new DateTime(2019, 12, 25));  holidaysList.Add(new DateTime(2020, 1, 1));  holidaysList.Add(new DateTime(2020, 1, 20));  holidaysList.Add(new DateTime(2020, 2, 17));  holidaysList.Add(new DateTime(2020, 5, 25));  holidaysList.Add(new DateTime(2020, 7, 3));  holidaysList.Add(new DateTime(2020, 9, 7));  holidaysList.Add(new DateTime(2020, 10, 12));  holidaysList.Add(new DateTime(2020, 11, 11));  holidaysList.Add(new DateTime(2020, 11, 26));  holidaysList.Add(new DateTime(2020, 12, 25));  holidaysList.Add(new DateTime(2021, 1, 1));  holidaysList.Add(new DateTime(2021, 1, 18));  holidaysList.Add(new DateTime(2021, 2, 15));  holidaysList.Add(new DateTime(2021, 5, 31));  holidaysList.Add(new DateTime(2021, 7, 5));  holidaysList.Add(new DateTime(2021, 9, 6));  holidaysList.Add(new DateTime(2021, 10, 11));  holidaysList.Add(new DateTime(2021, 11, 11));  holidaysList.Add(new DateTime(2021, 11, 25));  holidaysList.Add(new DateTime(2021, 12, 24));  holidaysList.Add(new DateTime(2021, 12, 31));  holidaysList.Add(new DateTime(2022, 5, 30));  holidaysList.Add(new DateTime(2022, 7, 4));  holidaysList.Add(new DateTime(2022, 9, 5));  holidaysList.Add(new DateTime(2022, 11, 24));  holidaysList.Add(new DateTime(2022, 12, 26));  holidaysList.Add(new DateTime(2022, 1, 18));  holidaysList.Add(new DateTime(2022, 2, 15));  holidaysList.Add(new DateTime(2022, 10, 11));  holidaysList.Add(new DateTime(2022, 11, 11));  holidaysList.Add(new DateTime(2023, 1, 2));  holidaysList.Add(new DateTime(2023, 5, 29));  holidaysList.Add(new DateTime(2023, 7, 4));  holidaysList.Add(new DateTime(2023, 9, 4));  holidaysList.Add(new DateTime(2023, 11, 23));  holidaysList.Add(new DateTime(2023, 12, 25));  holidaysList.Add(new DateTime(2022, 1, 17));  holidaysList.Add(new DateTime(2022, 2, 21));  holidaysList.Add(new DateTime(2022, 10, 10));  holidaysList.Add(new DateTime(2022, 11, 11));  holidaysList.Add(new DateTime(2024, 1, 1));  holidaysList.Add(new DateTime(2024, 5, 27));  holidaysList.Add(new DateTime(2024, 7, 4));  holidaysList.Add(new DateTime(2024, 9, 2));  holidaysList.Add(new DateTime(2024, 11, 28));  holidaysList.Add(new DateTime(2024, 12, 25));  holidaysList.Add(new DateTime(2022, 1, 16));  holidaysList.Add(new DateTime(2022, 2, 20));  holidaysList.Add(new DateTime(2022, 10, 9));  holidaysList.Add(new DateTime(2022, 11, 10));  holidaysList.Add(new DateTime(2025, 1, 1));  holidaysList.Add(new DateTime(2025, 5, 26));  holidaysList.Add(new DateTime(2025, 7, 4));  holidaysList.Add(new DateTime(2025, 9, 1));  holidaysList.Add(new DateTime(2025, 11, 27));  holidaysList.Add(new DateTime(2025, 12, 25));  holidaysList.Add(new DateTime(2025, 1, 20));  holidaysList.Add(new DateTime(2025, 2, 17));  holidaysList.Add(new DateTime(2025, 10, 13));  holidaysList.Add(new DateTime(2025, 11, 11));  holidaysList.Add(new DateTime(2026, 1, 1));  holidaysList.Add(new DateTime(2026, 5, 25));  holidaysList.Add(new DateTime(2026, 7, 4));  holidaysList.Add(new DateTime(2026, 9, 7));  holidaysList.Add(new DateTime(2026, 11, 26));  holidaysList.Add(new DateTime(2026, 12, 25));  holidaysList.Add(new DateTime(2026, 1, 19));  holidaysList.Add(new DateTime(2026, 2, 16));  holidaysList.Add(new DateTime(2026, 10, 12));  holidaysList.Add(new DateTime(2026, 11, 11));  holidaysList.Add(new DateTime(2027, 1, 1));  holidaysList.Add(new DateTime(2027, 5, 31));  holidaysList.Add(new DateTime(2027, 7, 5));  holidaysList.Add(new DateTime(2027, 9, 6));  holidaysList.Add(new DateTime(2027, 11, 25));  holidaysList.Add(new DateTime(2027, 12, 24));  holidaysList.Add(new DateTime(2027, 1, 18));  holidaysList.Add(new DateTime(2027, 2, 15));  holidaysList.Add(new DateTime(2027, 10, 11));  holidaysList.Add(new DateTime(2027, 11, 11));  holidaysList.Add(new DateTime(2027, 12, 31));  holidaysList.Add(new DateTime(2028, 5, 29));  holidaysList.Add(new DateTime(2028, 7, 4));  holidaysList.Add(new DateTime(2028, 9, 4));  holidaysList.Add(new DateTime(2028, 11, 23));  holidaysList.Add(new DateTime(2028, 12, 25));  holidaysList.Add(new DateTime(2028, 1, 17));  holidaysList.Add(new DateTime(2028, 2, 21));  holidaysList.Add(new DateTime(2028, 10, 9));  holidaysList.Add(new DateTime(2028, 11, 10));  holidaysList.Add(new DateTime(2029, 1, 1));  holidaysList.Add(new DateTime(2029, 5, 28));  holidaysList.Add(new DateTime(2029, 7, 4));  holidaysList.Add(new DateTime(2029, 9, 3));  holidaysList.Add(new DateTime(2029, 11, 22));  holidaysList.Add(new DateTime(2029, 12, 25));  holidaysList.Add(new DateTime(2029, 1, 15));  holidaysList.Add(new DateTime(2029, 2, 19));  holidaysList.Add(new DateTime(2029, 10, 8));  holidaysList.Add(new DateTime(2029, 11, 12));  holidaysList.Add(new DateTime(2030, 1, 1));  holidaysList.Add(new DateTime(2030, 5, 27));  holidaysList.Add(new DateTime(2030, 7, 4));  holidaysList.Add(new DateTime(2030, 9, 2));  holidaysList.Add(new DateTime(2030, 11, 28));  holidaysList.Add(new DateTime(2030, 12, 25));  holidaysList.Add(new DateTime(2030, 1, 21));  holidaysList.Add(new DateTime(2030, 2, 18));  holidaysList.Add(new DateTime(2030, 10, 14));  holidaysList.Add(new DateTime(2030, 11, 11));  holidaysList.Add(new DateTime(2031, 1, 1));  holidaysList.Add(new DateTime(2031, 5, 26));  holidaysList.Add(new DateTime(2031, 7, 4));  holidaysList.Add(new DateTime(2031, 9, 1));  holidaysList.Add(new DateTime(2031, 11, 27));  holidaysList.Add(new DateTime(2031, 12, 25));  holidaysList.Add(new DateTime(2030, 1, 20));  holidaysList.Add(new DateTime(2030, 2, 17));  holidaysList.Add(new DateTime(2030, 10, 13));  holidaysList.Add(new DateTime(2030, 11, 11));

            // The caller's date is kept as the first-pass end when it lies after shipDate;
            // otherwise the end is shipDate plus the transit count.
            if (deliveryDate <= shipDate)
            {
                deliveryDate = shipDate.AddDays(transitDays);
            }
            for (int i = 0; i < holidaysList.Count; i++)
            {
                // Inclusive on both ends, so a holiday on the ship date itself or on the end date
                // counts.
                if (holidaysList[i] >= shipDate && holidaysList[i] <= deliveryDate)
                {
                    transitDays = transitDays + 1;
                    holidayAdded = true;
                }
            }
            // One day is added when the sum passes Saturday's 6: Friday plus 2 gives 7, becomes 3
            // and ends on Monday.
            if ((Int32)(shipDate.DayOfWeek + transitDays) > (Int32)DayOfWeek.Saturday)
            {
                transitDays = transitDays + 1;
            }
            deliveryDate = shipDate.AddDays(transitDays);
            // Second pass only when the first found no holiday; its matches go straight into the
            // final end date below.
            if (!holidayAdded)
            {
                for (int i = 0; i < holidaysList.Count; i++)
                {
                    if (holidaysList[i] >= shipDate && holidaysList[i] <= deliveryDate)
                        transitDays = transitDays + 1;
                }
            }
            deliveryDate = shipDate.AddDays(transitDays);
        }
    }
}
