/*
 * Request models for batch work: an address item built on the shared Address type, tracking and
 * SPOD request rows, a track-by-reference request with a search day range, and a thirty-field
 * holder for the original row values. Most constructors set strings to "" and indexes to -1, so
 * fresh objects rarely carry nulls.
 */
using System;
using PriraVik.BusinessObjects;
using System.ComponentModel;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class BatchAddressItem : PriraVik.BusinessObjects.Address
    {

        /// <summary>
        /// -1 marks an item that is not yet tied to a sheet row or a database record.
        /// </summary>
        public BatchAddressItem()
        {
            RowIndex = -1;
            DatabaseIndex = -1;
        }

        [Description("NOTIMPORTABLE")]
        public int DatabaseIndex { get; set; }

        [Description("NOTIMPORTABLE")]
        public int RowIndex { get; set; }

        /// <summary>
        /// The new property only re-declares the base member to attach a Description attribute. It
        /// reads and writes the base storage, so code that holds an Address reference sees the same
        /// value.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public new string LocationNumber
        {
            get
            {
                return base.LocationNumber;
            }
            set
            {
                base.LocationNumber = value;
            }
        }
         [Description("NOTIMPORTABLE")]
        public new string Contact
        {
            get
            {
                return base.Contact;
            }
            set
            {
                base.Contact = value;
            }
        }
        [Description("NOTIMPORTABLE")]
         public new string ID
         {
             get
             {
                 return base.ID;
             }
             set
             {
                 base.ID = value;
             }
         }

    }

    /// <summary>
    /// The constructor sets only TrackingNumber, so AccountNumber starts null, unlike
    /// BatchSPODRequest.
    /// </summary>
    public class BatchTrackRequest
    {
        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }
        [Description("Account Number / SPOD Group Number")]
        public string AccountNumber { get; set; }
        [Description("Estimated Ship Date")]
        public DateTime? ShipDate { get; set; }

        public BatchTrackRequest(){ TrackingNumber = ""; }

    }

    public class BatchSPODRequest
    {
        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }
        [Description("Account Number / SPOD Group Number")]
        public string AccountNumber { get; set; }
        [Description("Estimated Ship Date")]
        public DateTime? ShipDate { get; set; }

        public BatchSPODRequest() {
            TrackingNumber = "";
            AccountNumber = "";
            ShipDate = null;
        }

    }

    public class BatchTrackByReferneceRequest
    {
        [Description("Reference")]
        public string Reference { get; set; }
        [Description("Estimated Ship Date")]
        public DateTime? ShipDate { get; set; }
        [Description("Account Number")]
        public string AccountNumber { get; set; }
        [Description("Scan Details")]
        public bool DetailScans { get; set; }
        [Description("Search Day Range")]
        public Days TrackingRange { get; set; }
        /// <summary>
        /// Maps the enum to a count from 1 to 15; for example TWELVE gives 12. Any other value,
        /// such as an integer cast to Days, falls back to 5, matching the FIVE default set in the
        /// constructor.
        /// </summary>
        public int NumericDays
        {
            get
            {
                switch (TrackingRange)
                {
                    case Days.ONE:
                        return 1;
                    case Days.TWO:
                        return 2;
                    case Days.THREE:
                        return 3;
                    case Days.FOUR:
                        return 4;
                    case Days.FIVE:
                        return 5;
                    case Days.SIX:
                        return 6;
                    case Days.SEVEN:
                        return 7;
                    case Days.EIGHT:
                        return 8;
                    case Days.NINE:
                        return 9;
                    case Days.TEN:
                        return 10;
                    case Days.ELEVEN:
                        return 11;
                    case Days.TWELVE:
                        return 12;
                    case Days.THIRTEEN:
                        return 13;
                    case Days.FOURTEEN:
                        return 14;
                    case Days.FIFTEEN:
                        return 15;

                    default: return 5;


                }

            }
        }
        [Description("Destination Postal Code")]
        public string PostalCode { get; set; }
        [Description("Destination Country Code")]
        public string CountryCode { get; set; }

        [Description("Original Data Mapped For Export")]
        public InputDataForExport OriginalData { get; set; }
        /// <summary>
        /// OriginalData is created here, so its thirty export fields start as "" rather than the
        /// whole object being null.
        /// </summary>
        public BatchTrackByReferneceRequest()
        {
            Reference = "";
            ShipDate = null;
            AccountNumber = "";
            DetailScans = false;
            TrackingRange = Days.FIVE;
            PostalCode = "";
            CountryCode = "";
            OriginalData = new InputDataForExport();
        }

    }




    /// <summary>
    /// Thirty fixed string slots for source row values. The constructor sets each one to "" so that
    /// readers never meet a null.
    /// </summary>
    public class InputDataForExport
    {
        public InputDataForExport()
        {
            Field001 = "";
            Field002 = "";
            Field003 = "";
            Field004 = "";
            Field005 = "";
            Field006 = "";
            Field007 = "";
            Field008 = "";
            Field009 = "";
            Field010 = "";
            Field011 = "";
            Field012 = "";
            Field013 = "";
            Field014 = "";
            Field015 = "";
            Field016 = "";
            Field017 = "";
            Field018 = "";
            Field019 = "";
            Field020 = "";
            Field021 = "";
            Field022 = "";
            Field023 = "";
            Field024 = "";
            Field025 = "";
            Field026 = "";
            Field027 = "";
            Field028 = "";
            Field029 = "";
            Field030 = "";
        }
        [Description("Original Field 01")]
        public string Field001 { get; set; }
        [Description("Original Field 02")]
        public string Field002 { get; set; }
        [Description("Original Field 03")]
        public string Field003 { get; set; }
        [Description("Original Field 04")]
        public string Field004 { get; set; }
        [Description("Original Field 05")]
        public string Field005 { get; set; }
        [Description("Original Field 06")]
        public string Field006 { get; set; }
        [Description("Original Field 07")]
        public string Field007 { get; set; }
        [Description("Original Field 08")]
        public string Field008 { get; set; }
        [Description("Original Field 09")]
        public string Field009 { get; set; }
        [Description("Original Field 10")]
        public string Field010 { get; set; }
        [Description("Original Field 11")]
        public string Field011 { get; set; }
        [Description("Original Field 12")]
        public string Field012 { get; set; }
        [Description("Original Field 13")]
        public string Field013 { get; set; }
        [Description("Original Field 14")]
        public string Field014 { get; set; }
        [Description("Original Field 15")]
        public string Field015 { get; set; }
        [Description("Original Field 16")]
        public string Field016 { get; set; }
        [Description("Original Field 17")]
        public string Field017 { get; set; }
        [Description("Original Field 18")]
        public string Field018 { get; set; }
        [Description("Original Field 19")]
        public string Field019 { get; set; }
        [Description("Original Field 20")]
        public string Field020 { get; set; }
        [Description("Original Field 21")]
        public string Field021 { get; set; }
        [Description("Original Field 22")]
        public string Field022 { get; set; }
        [Description("Original Field 23")]
        public string Field023 { get; set; }
        [Description("Original Field 24")]
        public string Field024 { get; set; }
        [Description("Original Field 25")]
        public string Field025 { get; set; }
        [Description("Original Field 26")]
        public string Field026 { get; set; }
        [Description("Original Field 27")]
        public string Field027 { get; set; }
        [Description("Original Field 28")]
        public string Field028 { get; set; }
        [Description("Original Field 29")]
        public string Field029 { get; set; }
        [Description("Original Field 30")]
        public string Field030 { get; set; }



    }
}
