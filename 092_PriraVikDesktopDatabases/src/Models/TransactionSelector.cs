/*
 * Supplies two fixed transaction stores, both as XML text and as deserialized TransacationStore
 * objects. Each XML string lists TransactionStoreMapping entries that pair an interface type name
 * with the type name that implements it, along with a DefaultProvider flag and a descriptive name.
 * The two store properties pass these strings through LoadStore, which deserializes them with
 * XmlSerializer on every access and falls back to a default-constructed store if that fails.
 */
using PriraVik.Client.Infrastructure.Transaction;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Databases.Models
{
    /// <summary>
    /// Helper class for getting common transaction stores from static configurations.
    /// </summary>
    public static class TransactionSelector
    {
        /// <summary>
        /// Xml Serialized string of the web services only transaction store
        /// </summary>
        public static string WebServicesOnly
        {
            // Eleven mappings, all with DefaultProvider false; IShippingEngine and IPrintedReturn
            // both point at the same web services Ship type.
            get
            {
                // The xsi and xsd namespace declarations are the ones XmlSerializer writes by
                // default, so this text has the shape of a serialized store. Type names are stored
                // as plain text here, so renaming or moving a mapped class or interface means
                // editing this string.
                return "<TransacationStore xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><Mappings><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.Client.Infrastructure.Transaction.ICheckAddress</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.AddressVerification.CheckAddresses</TypeName><DescriptiveName>Web Services Address Checker</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.IDownloadSPOD</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.DownloadSPOD</TypeName><DescriptiveName>Web Services SPOD Download</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ISendEmailAlert</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.EmailNotification</TypeName><DescriptiveName>Web Services Email Notification</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IEmailLabel</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.EmailLabels.EmailLabel</TypeName><DescriptiveName>Web Services Email Label</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Locator.IFindLocations</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Locator.FindLocation</TypeName><DescriptiveName>Web Services Location Finder</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Pickup.IPickup</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Pickups.Pickups</TypeName><DescriptiveName>Web Services Pickups</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IShippingEngine</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.Labels.Ship</TypeName><DescriptiveName>Web Services Shipping</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IPrintedReturn</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.Labels.Ship</TypeName><DescriptiveName>Web Services Shipping</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IRate</TransactionInterfaceTypeName><TypeName>PriraVik.Rating.WebServices.WebServicesRating</TypeName><DescriptiveName>Web Services Rating</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IReturnTag</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.ReturnTags.ReturnTag</TypeName><DescriptiveName>Web Services Return Tags</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ITrackShipment</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.TrackShipment</TypeName><DescriptiveName>Web Services Tracking</DescriptiveName></TransactionStoreMapping></Mappings></TransacationStore>";
            }
        }

        /// <summary>
        /// Get a shipping transaaction store for use with FSMS.
        /// </summary>
        public static TransacationStore FSMSShippingTransactionStore
        {
            // Builds a new store object on each read, so changes a caller makes to one instance do
            // not show up in the next.
            get
            {
                return LoadStore(FSMSShipping);
            }
        }

        /// <summary>
        /// Get a transaction store that uses web services only.
        /// </summary>
        public static TransacationStore WebServicesTansactionStore
        {
            // Works like FSMSShippingTransactionStore, but from WebServicesOnly, and is also a new
            // object per read.
            get
            {
                return LoadStore(WebServicesOnly);
            }
        }

        /// <summary>
        /// A helper method to create transaction stores.
        /// </summary>
        /// <param name="s">a string xml serialized transactionstore object</param>
        /// <returns>a TransacationStore object</returns>
        private static TransacationStore LoadStore(string s)
        {
            // Created before the try, so a failed deserialization still returns a
            // default-constructed store instead of null.
            TransacationStore t = new TransacationStore();
            try
            {
                // The StringReader is disposed whether deserialization ends normally or throws.
                using (var reader = new StringReader(s))
                {
                    // The serializer is built on every call from the runtime type of t, which is
                    // TransacationStore.
                    XmlSerializer serializer = new XmlSerializer(t.GetType());
                    // A root element name that does not match makes Deserialize throw;
                    // XmlSerializer skips unknown child elements, so a misspelled mapping element
                    // is lost without any error.
                    t = (TransacationStore)serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                //ignore error
            }
            // Callers cannot tell a parsed store from the fallback one, because every exception
            // above is caught without a trace.
            return t;
        }

        /// <summary>
        /// Xml Serialized string of the FSMS shipping transaction store
        /// </summary>
        public static string FSMSShipping
        {
            // This store matches WebServicesOnly except for IShippingEngine and IPrintedReturn,
            // which map to the LormeVik Ship type.
            get
            {
                // Besides the type, the two differing mappings carry the descriptive names FSMS
                // Shipping and FSMS Printed Return; the order and the other nine entries are the
                // same as in WebServicesOnly.
                return "<TransacationStore xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><Mappings><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.Client.Infrastructure.Transaction.ICheckAddress</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.AddressVerification.CheckAddresses</TypeName><DescriptiveName>Web Services Address Checker</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.IDownloadSPOD</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.DownloadSPOD</TypeName><DescriptiveName>Web Services SPOD Download</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ISendEmailAlert</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.EmailNotification</TypeName><DescriptiveName>Web Services Email Notification</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IEmailLabel</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.EmailLabels.EmailLabel</TypeName><DescriptiveName>Web Services Email Label</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Locator.IFindLocations</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Locator.FindLocation</TypeName><DescriptiveName>Web Services Location Finder</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Pickup.IPickup</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Pickups.Pickups</TypeName><DescriptiveName>Web Services Pickups</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IShippingEngine</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.LormeVik.Ship</TypeName><DescriptiveName>FSMS Shipping</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IPrintedReturn</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.LormeVik.Ship</TypeName><DescriptiveName>FSMS Printed Return</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IRate</TransactionInterfaceTypeName><TypeName>PriraVik.Rating.WebServices.WebServicesRating</TypeName><DescriptiveName>Web Services Rating</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IReturnTag</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.ReturnTags.ReturnTag</TypeName><DescriptiveName>Web Services Return Tags</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ITrackShipment</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.TrackShipment</TypeName><DescriptiveName>Web Services Tracking</DescriptiveName></TransactionStoreMapping></Mappings></TransacationStore>";
            }
        }
    }
}
