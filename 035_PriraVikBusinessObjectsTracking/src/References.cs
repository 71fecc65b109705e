/*
 * Exposes the reference numbers returned for one tracked shipment as separate named string
 * properties, all read from one list of type-tagged values. Each typed property passes its
 * ReturnedTrackingIdenfitiers value to GetReference. GetReference picks the first list entry of
 * that type and returns its trimmed value, or an empty string when there is none. Identifiers
 * instead walks the whole list and joins every entry's FormattedString. The list is the only state
 * and no looked-up value is cached, so each read reflects the list's current contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
   public  class References
    {
        /// <summary>
        /// Gets the Reference from the list.
        /// </summary>
        private string GetReference(ReturnedTrackingIdenfitiers r)
        {
            // Starts from an empty string so that a null list or a missing type both yield ""
            // rather than null.
            string result = "";
            // The Count check guards FirstOrDefault, which would return null for a type with no
            // entry. With duplicate entries of one type, only the first in list order is used.
            if (ShipmentIdentifiers != null && ShipmentIdentifiers.Count(k => k.Type == r) > 0)
            {
                result = ShipmentIdentifiers.FirstOrDefault(k => k.Type == r).Value;
            }
            // An entry may exist with a null Value; this maps it to "" so the Trim below is never
            // called on null.
            if (result == null) result = "";
            // Strips surrounding whitespace, so a stored "  A1 " comes back as "A1" and an
            // all-space value as "".
            result = result.Trim();
            return result;
        }

        /// <summary>
        /// Backing data for every property below. Callers fill or replace it; GetReference
        /// tolerates a null list, but Identifiers enumerates it directly and needs it non-null.
        /// </summary>
        [Description("Shipment Identifiers")]
        public List<TrackRefenece> ShipmentIdentifiers
        {
            get;
            set;
        }

        public References()
        {
            // Starts with an empty list so a new instance returns "" from every typed property and
            // from Identifiers.
            ShipmentIdentifiers = new List<TrackRefenece>();
        }

       
        /// <summary>
        /// Each typed property from here on follows one pattern: its getter looks up its matching
        /// ReturnedTrackingIdenfitiers member through GetReference.
        /// </summary>
        [Description("Bill of Lading Number")]
        public string BILL_OF_LADING
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.BILL_OF_LADING);
            }
            // The set accessor stores nothing, so assigning a value has no effect. The getter
            // keeps reading ShipmentIdentifiers, and that list is the only way to change what it
            // returns.
            set
            {

            }
        }

        [Description("COD Return Tracking Number")]
        public string COD_RETURN_TRACKING_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.COD_RETURN_TRACKING_NUMBER);
            }
            set
            {

            }
        }

        [Description("Customer Authorization Number")]
        public string CUSTOMER_AUTHORIZATION_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.CUSTOMER_AUTHORIZATION_NUMBER);
            }
            set
            {

            }
        }

        [Description("Customer Reference")]
        public string CUSTOMER_REFERENCE
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.CUSTOMER_REFERENCE);
            }
            set
            {

            }
        }

        [Description("Department")]
        public string DEPARTMENT
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.DEPARTMENT);
            }
            set
            {

            }
        }

        [Description("Document Airway Bill")]
        public string DOCUMENT_AIRWAY_BILL
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.DOCUMENT_AIRWAY_BILL);
            }
            set
            {

            }
        }

        [Description("Free Form Reference")]
        public string FREE_FORM_REFERENCE
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.FREE_FORM_REFERENCE);
            }
            set
            {

            }
        }

        [Description("Ground International No.")]
        public string GROUND_INTERNATIONAL
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.GROUND_INTERNATIONAL);
            }
            set
            {

            }
        }

        [Description("Ground Shipment ID")]
        public string GROUND_SHIPMENT_ID
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.GROUND_SHIPMENT_ID);
            }
            set
            {

            }
        }

        /// <summary>
        /// GROUP_LANNEVEL and STANDARD_LANNEVEL read different enum members, so an entry of one
        /// type is not returned by the other.
        /// </summary>
        [Description("Group LANNEVEL Number")]
        public string GROUP_LANNEVEL
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.GROUP_LANNEVEL);
            }
            set
            {

            }
        }

        [Description("Invoice Number")]
        public string INVOICE
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.INVOICE);
            }
            set
            {

            }
        }

        [Description("Job Global Tracking Number")]
        public string JOB_GLOBAL_TRACKING_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.JOB_GLOBAL_TRACKING_NUMBER);
            }
            set
            {

            }
        }

        [Description("Order Global Tracking Number")]
        public string ORDER_GLOBAL_TRACKING_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.ORDER_GLOBAL_TRACKING_NUMBER);
            }
            set
            {

            }
        }

        [Description("Order To Pay Number")]
        public string ORDER_TO_PAY_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.ORDER_TO_PAY_NUMBER);
            }
            set
            {

            }
        }

        [Description("Outbound Link To Return Number")]
        public string OUTBOUND_LINK_TO_RETURN
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.OUTBOUND_LINK_TO_RETURN);
            }
            set
            {

            }
        }

        [Description("Partner Carrier Number")]
        public string PARTNER_CARRIER_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.PARTNER_CARRIER_NUMBER);
            }
            set
            {

            }
        }

        [Description("Part Number")]
        public string PART_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.PART_NUMBER);
            }
            set
            {

            }
        }
        
        [Description("Purchase Order")]
        public string PURCHASE_ORDER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.PURCHASE_ORDER);
            }
            set
            {

            }
        }

        [Description("Reroute Tracking Number")]
        public string REROUTE_TRACKING_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.REROUTE_TRACKING_NUMBER);
            }
            set
            {

            }
        }
        
        [Description("Return To Shipper Tracking Number")]
        public string RETURNED_TO_SHIPPER_TRACKING_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.RETURNED_TO_SHIPPER_TRACKING_NUMBER);
            }
            set
            {

            }
        }

        [Description("RAM Number")]
        public string RETURN_MATERIALS_AUTHORIZATION
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.RETURN_MATERIALS_AUTHORIZATION);
            }
            set
            {

            }
        }

        [Description("Shipper Reference")]
        public string SHIPPER_REFERENCE
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.SHIPPER_REFERENCE);
            }
            set
            {

            }
        }

        [Description("LANNEVEL Number")]
        public string STANDARD_LANNEVEL
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.STANDARD_LANNEVEL);
            }
            set
            {

            }
        }

        /// <summary>
        /// Like the others, this yields "" unless the list holds an entry tagged
        /// TRACKING_NUMBER_OR_DOORTAG.
        /// </summary>
        [Description("Tracking Number or Doortag")]
        public string TRACKING_NUMBER_OR_DOORTAG
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.TRACKING_NUMBER_OR_DOORTAG);
            }
            set
            {

            }
        }

        [Description("Transportation Control Number")]
        public string TRANSPORTATION_CONTROL_NUMBER
        {
            get
            {

                return GetReference(ReturnedTrackingIdenfitiers.TRANSPORTATION_CONTROL_NUMBER);
            }
            set
            {

            }
        }

        /// <summary>
        /// Gets the identifiers.
        /// </summary>
        /// <value>
        /// The identifiers.
        /// </value>
        [Description("All Shipment Identifiers")]
        public string Identifiers
        {
            // Builds one display string from every entry in list order, regardless of type, so
            // duplicates and types with no typed property above are included.
            get
            {
                string result = "";
                foreach (TrackRefenece t in ShipmentIdentifiers)
                {
                    // Each entry contributes its trimmed FormattedString followed by "; " as
                    // separator.
                    result += t.FormattedString.Trim() + "; ";
                }
                // Trim removes only the final space, so the trailing semicolon stays: entries
                // formatted "X: 1" and "Y: 2" give "X: 1; Y: 2;", and an empty list gives "".
                return result.Trim();
            }
        }
    }
}
