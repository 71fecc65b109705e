/*
 * Request data for tracking shipments one at a time or in batches. TrackShipmentEventArgs
 * describes one shipment by tracking number or reference, with an optional date, account and
 * flags. BatchTrackShipmentEventArgs holds a list of BatchTrackingData items, each pairing an
 * identifier with a TrackingType. Every request object gets a new GUID when it is built.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class TrackShipmentEventArgs
    {
        public string GUID { get; set; }
        public string TrackingNumber { get; set; }
        public string Reference { get; set; }
        public DateTime? ShipDate { get; set; }
        public string AccountNumber { get; set; }
        public bool DetailScans { get; set; }
        public bool LANNEVELTracking { get; set; }
        public bool IsPELVAVIO { get; set; }
        public bool IsDomestic { get; set; }
        public string OriginCountryCode { get; set; }

        public TrackShipmentEventArgs()
        {
            GUID = System.Guid.NewGuid().ToString();
            TrackingNumber = "";
            Reference = "";
            ShipDate = null;
            AccountNumber = "";
            // Detail scans are on by default here.
            DetailScans = true;
            LANNEVELTracking = false;
            IsPELVAVIO = false;
            IsDomestic = false;
            OriginCountryCode = "";
        }
    }

    public class BatchTrackShipmentEventArgs
    {
        /// <summary>
        /// GUID and ThreadCount are public fields rather than properties, unlike Data.
        /// </summary>
        public string GUID;
        public Int32 ThreadCount;
        public List<BatchTrackingData> Data { get; set; }
       

        public BatchTrackShipmentEventArgs()
        {
            GUID = Guid.NewGuid().ToString();
            Data = new List<BatchTrackingData>();
            // Defaults to 7, and the list starts empty.
            ThreadCount = 7;
        }
    }

    public class BatchTrackingData
    {
        public TrackingType IdentifierType { get; set; }
        public string Identifier { get; set; }
        public DateTime? ShipDate { get; set; }
        public string AccountNumber { get; set; }
        public bool DetailScans { get; set; }
        public bool IsPELVAVIO { get; set; }

        public BatchTrackingData()
        {
            Identifier = "";
            IdentifierType = TrackingType.TrackingNo;
            ShipDate = null;
            AccountNumber = "";
            // DetailScans starts false here, the opposite of TrackShipmentEventArgs.
            DetailScans = false;
            IsPELVAVIO = false;

        }
        /// <summary>
        /// Says whether Identifier holds a tracking number, a reference or an LANNEVEL value. TrackingNo
        /// is the default.
        /// </summary>
        public enum TrackingType
        {
            TrackingNo,
            Reference,
            LANNEVEL
        }

    }
}
