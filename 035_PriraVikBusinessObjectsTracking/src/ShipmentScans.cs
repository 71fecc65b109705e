using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using PriraVik.BusinessObjects;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// Picks out specific events from a scan list. Every lookup returns an empty TrackScans or a
    /// "Not Available" placeholder instead of null, so bindings can read fields without null
    /// checks.
    /// </summary>
    public class ShipmentScans
    {

        public ShipmentScans()
        {
            Scans = new List<TrackScans>();
        }

        [Description("Scans")]
        public List<TrackScans> Scans
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the destination scan.
        /// </summary>
        /// <value>
        /// The destination scan.
        /// </value>
        [Description("Destination Scan")]
        public TrackScans DestinationScan
        {
            get
            {
                if (Scans != null)
                {
                    foreach (TrackScans r in Scans)
                    {
                        // Both conditions are needed. An "AR" scan at any other location type is
                        // skipped, and the first one at the destination facility wins.
                        if (r.EventType != null && r.EventType.ToUpper() == "AR")
                            if (r.LocationType == LocationType.DESTINATION_PRIRAVIK_FACILITY)
                            {
                                return r;
                            }
                    }
                }
                return new TrackScans();
            }
        }

        /// <summary>
        /// Gets the upload scan.
        /// </summary>
        /// <value>
        /// The upload scan.
        /// </value>
        [Description("Upload Scan")]
        public TrackScans UploadScan
        {
            get
            {
                if (Scans != null)
                {
                    foreach (TrackScans r in Scans)
                    {
                        // Returns the first "OC" scan in list order, not the earliest by date.
                        if (r.EventType != null && r.EventType.ToUpper() == "OC")
                            return r;
                    }
                }
                return new TrackScans();
            }
        }

        /// <summary>
        /// Gets the on vehicle scan.
        /// </summary>
        /// <value>
        /// The on vehicle scan.
        /// </value>
        [Description("Vehicle Scan")]
        public TrackScans VehicleScan
        {
            get
            {
                if (Scans != null)
                {
                    // Unlike the other lookups, this one sorts by ScanDate descending, so the
                    // latest "OD" scan is returned whatever the list order is.
                    if (Scans.Count(k => k.EventType != null && k.EventType.ToUpper() == "OD") > 0)
                    {
                        List<TrackScans> resultList = Scans.Where(k => k.EventType != null && k.EventType.ToUpper() == "OD").OrderByDescending(k => k.ScanDate).ToList();
                        return resultList[0];
                    }
                }
                return new TrackScans();
            }
        }

        /// <summary>
        /// Gets the pickup scan.
        /// </summary>
        /// <value>
        /// The pickup scan.
        /// </value>
        [Description("Pickup Scan")]
        public TrackScans PickupScan
        {
            get
            {
                if (Scans != null)
                {
                    foreach (TrackScans r in Scans)
                    {
                        // The match ignores case because of ToUpper. "pu" and "PU" both match, and
                        // the first one in list order is returned.
                        if (r.EventType != null && r.EventType.ToUpper() == "PU")
                            return r;
                    }
                }
                return new TrackScans();
            }
        }

        /// <summary>
        /// Gets the delivery scan.
        /// </summary>
        /// <value>
        /// The delivery scan.
        /// </value>
        [Description("Delivery Scan")]
        public TrackScans DeliveryScan
        {
            get
            {
                if (Scans != null)
                {
                    foreach (TrackScans r in Scans)
                    {
                        if (r.EventType != null && r.EventType.ToUpper() == "DL")
                            return r;
                    }
                }
                return new TrackScans();
            }
        }

        /// <summary>
        /// Gets the exception1.
        /// </summary>
        /// <value>
        /// The exception1.
        /// </value>
        [Description("Exception 1")]
        public TrackScans Exception1
        {
            get
            {
                // Indexes from zero into only the scans flagged ExceptionScan. Exception1 is the
                // first such scan, not Scans[0].
                return GetScan(0, true);
            }
        }

        /// <summary>
        /// Gets the exception2.
        /// </summary>
        /// <value>
        /// The exception2.
        /// </value>
        [Description("Exception 2")]
        public TrackScans Exception2
        {
            get
            {
                return GetScan(1, true);
            }
        }

        /// <summary>
        /// Gets the exception3.
        /// </summary>
        /// <value>
        /// The exception3.
        /// </value>
        [Description("Exception 3")]
        public TrackScans Exception3
        {
            get
            {
                return GetScan(2, true);
            }
        }

        /// <summary>
        /// Gets the exception4.
        /// </summary>
        /// <value>
        /// The exception4.
        /// </value>
        [Description("Exception 4")]
        public TrackScans Exception4
        {
            get
            {
                return GetScan(3, true);
            }
        }

        /// <summary>
        /// Gets the exception5.
        /// </summary>
        /// <value>
        /// The exception5.
        /// </value>
        [Description("Exception 5")]
        public TrackScans Exception5
        {
            get
            {
                return GetScan(4, true);
            }
        }

        /// <summary>
        /// Gets the exception6.
        /// </summary>
        /// <value>
        /// The exception6.
        /// </value>
        [Description("Exception 6")]
        public TrackScans Exception6
        {
            get
            {
                return GetScan(5, true);
            }
        }

        /// <summary>
        /// Gets the exception7.
        /// </summary>
        /// <value>
        /// The exception7.
        /// </value>
        [Description("Exception 7")]
        public TrackScans Exception7
        {
            get
            {
                return GetScan(6, true);
            }
        }

        /// <summary>
        /// Gets the scan1.
        /// </summary>
        /// <value>
        /// The scan1.
        /// </value>
        [Description("Event Scan 1")]
        public TrackScans Scan1
        {
            get
            {
                // Indexes straight into Scans with exceptions included, so ScanN is Scans[N-1] in
                // stored order.
                return GetScan(0);
            }
        }

        /// <summary>
        /// Gets the scan2.
        /// </summary>
        /// <value>
        /// The scan2.
        /// </value>
        [Description("Event Scan 2")]
        public TrackScans Scan2
        {
            get
            {
                return GetScan(1);
            }
        }

        /// <summary>
        /// Gets the scan3.
        /// </summary>
        /// <value>
        /// The scan3.
        /// </value>
        [Description("Event Scan 3")]
        public TrackScans Scan3
        {
            get
            {
                return GetScan(2);
            }
        }

        /// <summary>
        /// Gets the scan4.
        /// </summary>
        /// <value>
        /// The scan4.
        /// </value>
        [Description("Event Scan 4")]
        public TrackScans Scan4
        {
            // This property has a public modifier, like the other scans. Code outside the class,
            // including bindings to public properties, can reach it.
            get
            {
                return GetScan(3);
            }
        }

        /// <summary>
        /// Gets the scan5.
        /// </summary>
        /// <value>
        /// The scan5.
        /// </value>
        [Description("Event Scan 5")]
        public TrackScans Scan5
        {
            get
            {
                return GetScan(4);
            }
        }

        /// <summary>
        /// Gets the scan6.
        /// </summary>
        /// <value>
        /// The scan6.
        /// </value>
        [Description("Event Scan 6")]
        public TrackScans Scan6
        {
            get
            {
                return GetScan(5);
            }
        }

        /// <summary>
        /// Gets the scan7.
        /// </summary>
        /// <value>
        /// The scan7.
        /// </value>
        [Description("Event Scan 7")]
        public TrackScans Scan7
        {
            get
            {
                return GetScan(6);
            }
        }

        /// <summary>
        /// Gets the scan8.
        /// </summary>
        /// <value>
        /// The scan8.
        /// </value>
        [Description("Event Scan 8")]
        public TrackScans Scan8
        {
            get
            {
                return GetScan(7);
            }
        }

        /// <summary>
        /// Gets the scan9.
        /// </summary>
        /// <value>
        /// The scan9.
        /// </value>
        [Description("Event Scan 9")]
        public TrackScans Scan9
        {
            get
            {
                return GetScan(8);
            }
        }

        /// <summary>
        /// Gets the scan10.
        /// </summary>
        /// <value>
        /// The scan10.
        /// </value>
        [Description("Event Scan 10")]
        public TrackScans Scan10
        {
            get
            {
                return GetScan(9);
            }
        }

        /// <summary>
        /// Gets the scan11.
        /// </summary>
        /// <value>
        /// The scan11.
        /// </value>
        [Description("Event Scan 11")]
        public TrackScans Scan11
        {
            get
            {
                return GetScan(10);
            }
        }

        /// <summary>
        /// Gets the scan12.
        /// </summary>
        /// <value>
        /// The scan12.
        /// </value>
        [Description("Event Scan 12")]
        public TrackScans Scan12
        {
            get
            {
                return GetScan(11);
            }
        }

        /// <summary>
        /// Gets the scan13.
        /// </summary>
        /// <value>
        /// The scan13.
        /// </value>
        [Description("Event Scan 13")]
        public TrackScans Scan13
        {
            get
            {
                return GetScan(12);
            }
        }

        /// <summary>
        /// Gets the scan14.
        /// </summary>
        /// <value>
        /// The scan14.
        /// </value>
        [Description("Event Scan 14")]
        public TrackScans Scan14
        {
            get
            {
                return GetScan(13);
            }
        }

        /// <summary>
        /// Gets the scan15.
        /// </summary>
        /// <value>
        /// The scan15.
        /// </value>
        [Description("Event Scan 15")]
        public TrackScans Scan15
        {
            get
            {
                return GetScan(14);
            }
        }

        /// <summary>
        /// Gets the scan16.
        /// </summary>
        /// <value>
        /// The scan16.
        /// </value>
        [Description("Event Scan 16")]
        public TrackScans Scan16
        {
            get
            {
                return GetScan(15);
            }
        }

        /// <summary>
        /// Gets the scan17.
        /// </summary>
        /// <value>
        /// The scan17.
        /// </value>
        [Description("Event Scan 17")]
        public TrackScans Scan17
        {
            get
            {
                return GetScan(16);
            }
        }

        /// <summary>
        /// Gets the scan18.
        /// </summary>
        /// <value>
        /// The scan18.
        /// </value>
        [Description("Event Scan 18")]
        public TrackScans Scan18
        {
            get
            {
                return GetScan(17);
            }
        }

        /// <summary>
        /// Gets the scan19.
        /// </summary>
        /// <value>
        /// The scan19.
        /// </value>
        [Description("Event Scan 19")]
        public TrackScans Scan19
        {
            get
            {
                return GetScan(18);
            }
        }

        /// <summary>
        /// Gets the scan20.
        /// </summary>
        /// <value>
        /// The scan20.
        /// </value>
        [Description("Event Scan 20")]
        public TrackScans Scan20
        {
            get
            {
                return GetScan(19);
            }
        }

        /// <summary>
        /// Gets the scan21.
        /// </summary>
        /// <value>
        /// The scan21.
        /// </value>
        [Description("Event Scan 21")]
        public TrackScans Scan21
        {
            get
            {
                return GetScan(20);
            }
        }

        /// <summary>
        /// Gets the scan22.
        /// </summary>
        /// <value>
        /// The scan22.
        /// </value>
        [Description("Event Scan 22")]
        public TrackScans Scan22
        {
            get
            {
                return GetScan(21);
            }
        }

        /// <summary>
        /// Gets the scan23.
        /// </summary>
        /// <value>
        /// The scan23.
        /// </value>
        [Description("Event Scan 23")]
        public TrackScans Scan23
        {
            get
            {
                return GetScan(22);
            }
        }

        /// <summary>
        /// Gets the scan24.
        /// </summary>
        /// <value>
        /// The scan24.
        /// </value>
        [Description("Event Scan 24")]
        public TrackScans Scan24
        {
            get
            {
                return GetScan(23);
            }
        }

        /// <summary>
        /// Gets the scan25.
        /// </summary>
        /// <value>
        /// The scan25.
        /// </value>
        [Description("Event Scan 25")]
        public TrackScans Scan25
        {
            get
            {
                return GetScan(24);
            }
        }


        /// <summary>
        /// Gets the scan.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="exception">if set to <c>true</c> [exception].</param>
        private TrackScans GetScan(int index, bool exception = false)
        {
            // The placeholder's EventDescription is "Not Available". StatusDetail.FormattedScan
            // treats that text as empty and prints nothing for it.
            TrackScans result = new TrackScans();
            result.EventDescription = "Not Available";
            if (Scans == null)
            {
                return result;
            }
            else
            {
                if (exception)
                {
                    // The filter runs again on every call, so each Exception property rescans the
                    // whole list.
                    TrackScans[] exceptions = Scans.Where(k => k.ExceptionScan == true).ToArray();
                    // An index past the end returns the placeholder instead of throwing. For
                    // example, with 2 exceptions, index 2 and above give "Not Available".
                    if (exceptions.Length > index)
                        return exceptions[index];
                    else
                        return result;
                }
                else
                {
                    if (Scans != null)
                    {
                        if (Scans.Count > index)
                            if (Scans.Count > index)
                                return Scans[index];
                    }
                    return result;
                }
            }
        }
    }
}
