/*
 * Decides which country codes are allowed for EULAs by reading a country catalog from an XML file
 * under Paths.EULAPath. AllowedCountryCodes deserializes the catalog on every read and reduces it
 * to trimmed, upper-case codes, and CountrySupported compares a caller's code against that list. A
 * missing catalog gives an empty list, which CountrySupported treats as no restriction. A catalog
 * that fails to load falls back to a single US entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    public class EulaAllowedCountries : IEULAAllowedCountries
    {
        #region Private
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;      
        #endregion

        #region Constructor
        public EulaAllowedCountries(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
        }
        #endregion

        #region public Properties
        /// <summary>
        /// This will return a list of allowed country codes for EULAs
        /// </summary>
        public List<string> AllowedCountryCodes
        {
            get
            {
                // Stays empty when the catalog file does not exist, so the property returns an
                // empty list in that case.
                List<EULAMapping> countries = new List<EULAMapping>();
                
                // Any failure while reading or deserializing the file goes to the catch below,
                // which returns a single US entry instead of an empty list.
                try
                {
                    EULAMapping mapping = new EULAMapping();
                    // This list only supplies the List<EULAMapping> type to the serializer; its
                    // placeholder entry is replaced by the deserialized result.
                    List<EULAMapping> oCountries = new List<EULAMapping>();
                    oCountries.Add(mapping);
                    string path = Paths.EULAPath + @"\EULAListCatalog.XML";

                    if (File.Exists(path))
                    {
                        using (StreamReader reader = new StreamReader(path))
                        {                            
                            XmlSerializer serializer = new XmlSerializer(oCountries.GetType());
                            oCountries = (List<EULAMapping>)serializer.Deserialize(reader);
                            countries = oCountries;
                        }
                    }
                }
                catch (Exception)
                {
                    //insert code to add default EULA                    
                    countries.Add(new EULAMapping() { CountryCode = "US", EULAFile = "" });
                }

                // Entries with a null or empty code are skipped and the rest are normalized, so '
                // us ' becomes 'US'; duplicates are kept.
                List<string> allowedCountryCodes = new List<string>();
                foreach (EULAMapping oMapping in countries)
                    if (!string.IsNullOrEmpty(oMapping.CountryCode))
                        allowedCountryCodes.Add(oMapping.CountryCode.Trim().ToUpper());

                return allowedCountryCodes;
            }
        }
        #endregion

        #region Public Methods
        public bool CountrySupported(string countryCode)
        {
            List<string> oCountryCodes = AllowedCountryCodes;
            // A null or empty code is rejected even when the catalog imposes no restriction.
            if (string.IsNullOrEmpty(countryCode))
                return false;

            // No codes means no catalog restriction, so any non-empty code passes.
            if (oCountryCodes == null || oCountryCodes.Count < 1)
                return true;

            // Both sides are upper-cased and trimmed, so 'us ' matches 'US'.
            if (oCountryCodes.Count(k => k.ToUpper().Trim() == countryCode.ToUpper().Trim()) > 0)
                return true;
            
            return false;
        }

        public class EULAMapping
        {
            #region properties
            private string _CountryCode = "US";
            public string CountryCode
            {
                get { return _CountryCode; }
                set { _CountryCode = value; }
            }

            private string _EULAFile;
            public string EULAFile
            {
                get { return _EULAFile; }
                set { _EULAFile = value; }
            }
            #endregion

            #region Constructors
            /// <summary>
            /// XmlSerializer runs this constructor before it fills an entry, so an entry whose XML
            /// lacks a CountryCode keeps the US default.
            /// </summary>
            public EULAMapping()
            {
                CountryCode = "US";
                EULAFile = "EULA_Default.html";
            }
            #endregion
        }
        #endregion
    }
}
