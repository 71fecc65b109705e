/*
 * Supplies two fixed XML descriptions of a TransacationStore and turns either one into an object
 * with XmlSerializer. Each description has eleven mappings, and each mapping pairs an interface
 * type name with an implementing type name and a descriptive label. The two texts list the same
 * interfaces in the same order. They differ only in the IShippingEngine and IPrintedReturn
 * entries, which point at PriraVik.Shipping.LormeVik.Ship in FSMSShipping and at
 * PriraVik.Shipping.WebServices.Labels.Ship in WebServicesOnly. The two store properties pass
 * their string to LoadStore, so every read parses the XML afresh and returns a separate object,
 * with nothing cached between calls.
 */
using PriraVik.Client.Infrastructure.Transaction;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// Static and without fields; everything it returns comes from the two string properties.
    /// </summary>
    public static class TransactionSelector
    {
        /// <summary>
        /// Mapping text in which every TypeName, including shipping and printed returns, lies under
        /// a WebServices namespace; all eleven entries carry DefaultProvider false.
        /// </summary>
        public static string WebServicesOnly
        {
            get
            {
                // The root element name must match what XmlSerializer expects for
                // TransacationStore, or Deserialize throws and LoadStore falls back to a newly
                // constructed store. An unrecognized inner element is instead skipped silently by
                // XmlSerializer.
                return @"<TransacationStore xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><Mappings><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.Client.Infrastructure.Transaction.ICheckAddress</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.AddressVerification.CheckAddresses</TypeName><DescriptiveName>Web Services Address Checker</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.IDownloadSPOD</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.DownloadSPOD</TypeName><DescriptiveName>Web Services SPOD Download</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ISendEmailAlert</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.EmailNotification</TypeName><DescriptiveName>Web Services Email Notification</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IEmailLabel</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.EmailLabels.EmailLabel</TypeName><DescriptiveName>Web Services Email Label</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Locator.IFindLocations</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Locator.FindLocation</TypeName><DescriptiveName>Web Services Location Finder</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Pickup.IPickup</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Pickups.Pickups</TypeName><DescriptiveName>Web Services Pickups</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IShippingEngine</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.Labels.Ship</TypeName><DescriptiveName>Web Services Shipping</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IPrintedReturn</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.Labels.Ship</TypeName><DescriptiveName>Web Services Shipping</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IRate</TransactionInterfaceTypeName><TypeName>PriraVik.Rating.WebServices.WebServicesRating</TypeName><DescriptiveName>Web Services Rating</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IReturnTag</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.ReturnTags.ReturnTag</TypeName><DescriptiveName>Web Services Return Tags</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ITrackShipment</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.TrackShipment</TypeName><DescriptiveName>Web Services Tracking</DescriptiveName></TransactionStoreMapping></Mappings></TransacationStore>";
            }
        }
     
        /// <summary>
        /// Store built from FSMSShipping; each get deserializes again, so two reads give two
        /// distinct objects and edits to one do not show in the other.
        /// </summary>
        public static TransacationStore FSMSShippingTransactionStore
        {
            get
            {
                // The string property is read at call time, so a change to its text takes effect
                // on the next read of this store.
                return TransactionSelector.LoadStore(TransactionSelector.FSMSShipping);
            }
        }

        /// <summary>
        /// Same as the FSMS store but built from WebServicesOnly; a caller that needs the same
        /// instance twice must keep the first result.
        /// </summary>
        public static TransacationStore WebServicesTansactionStore
        {
            get
            {
                return TransactionSelector.LoadStore(TransactionSelector.WebServicesOnly);
            }
        }

        /// <summary>
        /// Converts the XML text into a TransacationStore; exceptions raised while reading or
        /// deserializing are caught, and the instance created first is returned instead.
        /// </summary>
        private static TransacationStore LoadStore(string s)
        {
            // Created before the try so that a value exists to return if deserialization fails; on
            // success it is replaced by the parsed object.
            TransacationStore retVal = new TransacationStore();

            try
            {
                // The using block disposes the reader even when Deserialize throws, and the
                // exception then reaches the catch.
                using (StringReader reader = new StringReader(s))
                {

                    // The serializer is built from the runtime type of retVal, TransacationStore,
                    // and is created again on every call.
                    XmlSerializer xs = new XmlSerializer(retVal.GetType());
                    // A null s makes the StringReader constructor throw before this point, and
                    // that exception is also caught, giving the fallback store.
                    retVal = (TransacationStore)xs.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                
            }

            // Either the parsed store or, after any failure, the instance constructed at the start
            // of the method.
            return retVal;
        }

        /// <summary>
        /// Mixed mapping text in which shipping and printed returns go to
        /// PriraVik.Shipping.LormeVik.Ship, labelled FSMS, while the other nine interfaces use the
        /// same types as WebServicesOnly.
        /// </summary>
        public static string FSMSShipping
        {
            get
            {
                // Every entry except the two shipping ones repeats WebServicesOnly word for word,
                // so a change to a shared mapping has to be made in both strings to keep them in
                // step.
                return @"<TransacationStore xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><Mappings><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.Client.Infrastructure.Transaction.ICheckAddress</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.AddressVerification.CheckAddresses</TypeName><DescriptiveName>Web Services Address Checker</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.IDownloadSPOD</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.DownloadSPOD</TypeName><DescriptiveName>Web Services SPOD Download</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ISendEmailAlert</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.EmailNotification</TypeName><DescriptiveName>Web Services Email Notification</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IEmailLabel</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.EmailLabels.EmailLabel</TypeName><DescriptiveName>Web Services Email Label</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Locator.IFindLocations</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Locator.FindLocation</TypeName><DescriptiveName>Web Services Location Finder</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Pickup.IPickup</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Pickups.Pickups</TypeName><DescriptiveName>Web Services Pickups</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IShippingEngine</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.LormeVik.Ship</TypeName><DescriptiveName>FSMS Shipping</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IPrintedReturn</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.LormeVik.Ship</TypeName><DescriptiveName>FSMS Printed Return</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IRate</TransactionInterfaceTypeName><TypeName>PriraVik.Rating.WebServices.WebServicesRating</TypeName><DescriptiveName>Web Services Rating</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Shipping.IReturnTag</TransactionInterfaceTypeName><TypeName>PriraVik.Shipping.WebServices.ReturnTags.ReturnTag</TypeName><DescriptiveName>Web Services Return Tags</DescriptiveName></TransactionStoreMapping><TransactionStoreMapping><DefaultProvider>false</DefaultProvider><TransactionInterfaceTypeName>PriraVik.BusinessObjects.Tracking.ITrackShipment</TransactionInterfaceTypeName><TypeName>PriraVik.Transaction.WebServices.Tracking.TrackShipment</TypeName><DescriptiveName>Web Services Tracking</DescriptiveName></TransactionStoreMapping></Mappings></TransacationStore>";
            }
        }


    }
}
