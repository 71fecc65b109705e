/*
 * Holds an optional second mailing address whose fields are labelled through Description
 * attributes, with Enabled marked as RequiredField. A new instance starts disabled with empty text
 * fields, and Clone hands back the field-by-field copy that CloneObject builds.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class AlternateMailingAddress : System.ICloneable
    {
        [Description("City")]
        public string City { get; set; }

        [Description("State / Province")]
        public string State { get; set; }

        [Description("Zip / Postal Code")]
        public string PostalCode { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("Enabled")]
        [RequiredField()]
        public bool Enabled { get; set; }
        [Description("Country or Territory Code")]
        public string CountryCode { get; set; }

        public AlternateMailingAddress()
        {
            City = string.Empty;
            State = string.Empty;
            PostalCode = string.Empty;
            Enabled = false;
            Address1 = string.Empty;
            Address2 = string.Empty;
            // Only CountryCode gets a non-empty default, so an untouched instance still reads as a
            // US address.
            CountryCode = "US";
        }

        /// <summary>
        /// Satisfies ICloneable by returning the typed copy from CloneObject as object.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }

        public AlternateMailingAddress CloneObject()
        {
            // Every copied member is a string or bool, so the copy shares no mutable state with
            // the source.
            AlternateMailingAddress alt = new AlternateMailingAddress();
            alt.City = City;
            alt.Enabled = Enabled;
            alt.PostalCode = PostalCode;
            alt.State = State;
            alt.Address2 = Address2;
            alt.Address1 = Address1;
            alt.CountryCode = CountryCode;
            return alt;
        }
    }
}
