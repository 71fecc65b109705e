/*
 * Looks up UK addresses by postal code. Search gets an XML envelope from AddressLookupWebCalls,
 * loads it, selects the Addresses node and turns that node's children into a DataTable.
 * SearchAddresses checks the postcode length, maps the named columns of each row onto UKAddress
 * objects, and reports a failure as Error and Message on the returned UKAddressReply instead of
 * throwing. UKAddressLookupProviderSetting carries the credentials passed through to the web call.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class UKAddressLookupProviderSetting
    {
        public string ApplicationCode { get; set; }
        public string PassPhrase { get; set; }
        public string AccountCode { get; set; }
        public UKAddressLookupProviderSetting()
        {
            ApplicationCode = "YOUR_APPLICATION_CODE";
            PassPhrase = "YOUR_PASSPHRASE";
            AccountCode = "";
        }

    }
    public class UKAddressLookupService : IUKAddressLookup
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        public UKAddressLookupService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }
        public DataTable Search(string postalCode, UKAddressLookupProviderSetting settings)
        {
            var envelope = AddressLookupWebCalls.CallWebService(postalCode, settings);
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // reply.
            doc.XmlResolver = null;
            doc.LoadXml(envelope);
            // The path has no namespace prefixes, so it matches only elements in no namespace.
            // When nothing matches, root is null and reading ChildNodes throws, which
            // SearchAddresses turns into an error reply.
            XmlNode root = doc.SelectSingleNode("Envelope/Body/GetAddressDetails2Response/GetAddressDetails2Result/Addresses");

            var dt = AddressLookupWebCalls.ConvertXmlNodeListToDataTable(root.ChildNodes);

            return dt;
        }

        public UKAddressReply SearchAddresses(string postalCode, UKAddressLookupProviderSetting settings)
        {
            UKAddressReply output = new UKAddressReply();
            try
            {
                // A postcode shorter than five characters, such as "SW1", is rejected before any
                // web call, and its message goes into the reply.
                if (string.IsNullOrEmpty(postalCode) || postalCode.Length < 5)
                    throw new Exception("Invalid postal code length.");
                DataTable dt = Search(postalCode, settings);
                if (dt != null)
                {
                    // Each row becomes one address. Columns missing from the table give empty
                    // fields, as GetField explains.
                    foreach (DataRow row in dt.Rows)
                    {
                        var ad = new UKAddress();
                        ad.Address1 = GetField(row, "AddressLine1");
                        ad.Address2 = GetField(row, "AddressLine2");
                        ad.Address3 = GetField(row, "AddressLine3");
                        ad.Address4 = GetField(row, "AddressLine4");
                        ad.BusinessName = GetField(row, "Organisation");
                        ad.PostalCode = GetField(row, "PostCode");
                        ad.Town = GetField(row, "Town");
                        ad.County = GetField(row, "County");
                        output.Addresses.Add(ad);

                    }
                }
            }
            catch (Exception ex)
            {
                output.Error = true;
                output.Message = ex.Message;
            }
            // Writes the address count to the console whether or not an error occurred.
            System.Console.Write(output.Addresses.Count);
            return output;
        }

        /// <summary>
        /// A missing column does not fail the row. The field's text becomes empty. Any other
        /// failure is passed on so that SearchAddresses sets Error on the reply.
        /// </summary>
        private string GetField(DataRow r, string name)
        {
            try
            {
                return r.Table.Columns.Contains(name) ? r[name].ToString() : "";
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// By default a reply has no error, an empty message and an empty list, so callers can read
    /// Addresses without a null check.
    /// </summary>
    public class UKAddressReply
    {

        public bool Error { get; set; }
        public string Message { get; set; }
        public List<UKAddress> Addresses { get; set; }
        public UKAddressReply()
        {
            Error = false;
            Message = "";
            Addresses = new List<UKAddress>();
        }
    }
}
