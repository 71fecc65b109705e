/*
 * Keeps the list of EU member countries in an XML file in the module's settings folder. The
 * constructor loads it at once. If the file exists it is deserialized. If the file is missing or
 * cannot be read, a built-in list of 28 countries is used and written back to disk. Callers get a
 * new list whose elements pass through CloneObject, so adding to or removing from it does not
 * change the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using System.IO;
using System.Xml.Serialization;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class EUCountries : IEUCountries
    {
        List<EUCountry> _Countries;
        /// <summary>
        /// Paths here resolves to this module's Paths class, so evaluating this initializer at
        /// construction creates the PELVAVIO settings folder if it is missing. The path is joined
        /// with a Windows backslash.
        /// </summary>
        string path = string.Concat(Paths.SettingsPath, "\\EUContries.XML");
        public EUCountries()
        {
            _Countries = new List<EUCountry>();
            Load();
        }

       
        
        public List<EUCountry> Countries
        {
            get
            {
                // A new list is built on every read. If the stored list is null, the result is
                // empty rather than null.
                List<EUCountry> countries = new List<EUCountry>();
                if (_Countries != null)
                {
                    foreach (var elem in _Countries)
                    {
                        countries.Add(elem.CloneObject());
                    }
                }
                return countries;
            }
        }
        /// <summary>
        /// The fallbacks are nested. A missing file is filled with the defaults and saved. An
        /// unreadable or corrupt file is overwritten with the defaults. Any other failure uses the
        /// defaults in memory only, without saving.
        /// </summary>
        public void Load()
        {
            try
            {
                if (!File.Exists(path))
                {
                    Prepopulate();
                    Save();
                }
                else
                {
                    try
                    {
                        using (StreamReader reader = new StreamReader(path))
                        {
                            // The serializer is built from the current list's runtime type,
                            // List<EUCountry>, which matches the cast below.
                            XmlSerializer xs = new XmlSerializer(_Countries.GetType());
                            _Countries = (List<EUCountry>)xs.Deserialize(reader);
                        }
                    }
                    catch (Exception)
                    {
                        Prepopulate();
                        Save();
                    }
                }
            }
            catch (Exception)
            {
                Prepopulate();
            }
        }
        /// <summary>
        /// Deletes the file and then writes it again. Every error is swallowed, so a failed write
        /// keeps the list in memory but can leave no file on disk.
        /// </summary>
        private void Save()
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                using (StreamWriter writer = new StreamWriter(path))
                {
                    XmlSerializer xs = new XmlSerializer(_Countries.GetType());
                    xs.Serialize(writer, _Countries);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Replaces the whole list with the built-in entries, each a two-letter country code with
        /// an English name, in code order.
        /// </summary>
        private void Prepopulate()
        {
            var countries = new List<EUCountry>();
            countries.Add(new EUCountry("AT", "Austria"));
            countries.Add(new EUCountry("BE", "Belgium"));
            countries.Add(new EUCountry("BG", "Bulgaria"));
            countries.Add(new EUCountry("CY", "Cyprus"));
            countries.Add(new EUCountry("CZ", "Czech Republic"));
            countries.Add(new EUCountry("DE", "Germany"));
            countries.Add(new EUCountry("DK", "Denmark"));
            countries.Add(new EUCountry("EE", "Estonia"));
            countries.Add(new EUCountry("ES", "Spain"));
            countries.Add(new EUCountry("FI", "Finland"));
            countries.Add(new EUCountry("FR", "France"));
            countries.Add(new EUCountry("GB", "United Kingdom"));
            countries.Add(new EUCountry("GR", "Greece"));
            countries.Add(new EUCountry("HR", "Croatia"));
            countries.Add(new EUCountry("HU", "Hungary"));
            countries.Add(new EUCountry("IE", "Ireland"));
            countries.Add(new EUCountry("IT", "Italy"));
            countries.Add(new EUCountry("LT", "Lithuania"));
            countries.Add(new EUCountry("LU", "Luxembourg"));
            countries.Add(new EUCountry("LV", "Latvia"));
            countries.Add(new EUCountry("MT", "Malta"));
            countries.Add(new EUCountry("NL", "Netherlands"));
            countries.Add(new EUCountry("PL", "Poland"));
            countries.Add(new EUCountry("PT", "Portugal"));
            countries.Add(new EUCountry("RO", "Romania"));
            countries.Add(new EUCountry("SE", "Sweden"));
            countries.Add(new EUCountry("SI", "Slovenia"));
            countries.Add(new EUCountry("SK", "Slovakia"));
            _Countries = countries;
        }
    }
}
