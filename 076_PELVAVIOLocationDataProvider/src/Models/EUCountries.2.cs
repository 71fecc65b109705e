/*
 * Supplies EU country codes and names, kept as an XML file in the provider's settings folder. The
 * constructor loads at once. If the file is missing, it writes a built-in list of 28 entries. If
 * the file fails to deserialize, it overwrites the file with that list. If anything else fails, it
 * keeps the list in memory without saving. Countries hands out a new list of cloned items on each
 * read.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class EUCountries : IEUCountries
    {
        private  List<EUCountry> _Countries;
        /// <summary>
        /// Computed when the object is created. Reading Paths.SettingsPath also creates the
        /// settings folder if it is missing.
        /// </summary>
        private  string path = Paths.SettingsPath + "\\EUContries.XML";

        public EUCountries()
        {
            _Countries = new List<EUCountry>();
            this.Load();
        }

        /// <summary>
        /// Builds a new list of CloneObject results on every read, so adding or removing items in
        /// the returned list leaves _Countries unchanged. It returns an empty list if _Countries is
        /// null.
        /// </summary>
        public List<EUCountry> Countries
        {
            get
            {
                List<EUCountry> result = new List<EUCountry>();
                if (_Countries != null)
                {
                    foreach (var cs in _Countries)
                        result.Add(cs.CloneObject());
                }
                return result;
            }
        }

        public void Load()
        {

            try
            {
                // The first run has no file yet: the defaults are built and written, so the next
                // start reads them from disk.
                if (!File.Exists(path))
                {
                    Prepopulate();
                    Save();
                }
                else
                {
                    try
                    {
                        using (StreamReader StrmRead = new StreamReader(path))
                        {
                            // The serializer type comes from the runtime type of _Countries, which
                            // is List<EUCountry>, so it matches the cast on the next line.
                            var _XmlSerializer = new XmlSerializer(_Countries.GetType());
                            _Countries = (List<EUCountry>)_XmlSerializer.Deserialize(StrmRead);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An unreadable or malformed file is replaced on disk by the built-in
                        // list.
                        Prepopulate();
                        Save();
                    }

                }


            }
            catch (Exception ex)
            {

                // Falls back to the built-in list in memory only, without writing it.
                Prepopulate();

            }
        }

        /// <summary>
        /// Deletes any existing file before writing and swallows every error. If the delete
        /// succeeds but the write fails, no file remains, and the next Load writes the defaults
        /// again.
        /// </summary>
        private void Save()
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);

                using (StreamWriter StrmRead = new StreamWriter(path))
                {
                    var _XmlSerializer = new XmlSerializer(_Countries.GetType());
                    _XmlSerializer.Serialize(StrmRead, _Countries);
                }
            }
            catch (Exception ex)
            {

            }

        }


        /// <summary>
        /// Replaces _Countries entirely with a fresh list, dropping anything loaded before.
        /// </summary>
        private void Prepopulate()
        {
            var list = new List<EUCountry>();
            {
                list.Add(new EUCountry("AT", "Austria"));
                list.Add(new EUCountry("BE", "Belgium"));
                list.Add(new EUCountry("BG", "Bulgaria"));
                list.Add(new EUCountry("CY", "Cyprus"));
                list.Add(new EUCountry("CZ", "Czech Republic"));
                list.Add(new EUCountry("DE", "Germany"));
                list.Add(new EUCountry("DK", "Denmark"));
                list.Add(new EUCountry("EE", "Estonia"));
                list.Add(new EUCountry("ES", "Spain"));
                list.Add(new EUCountry("FI", "Finland"));
                list.Add(new EUCountry("FR", "France"));
                list.Add(new EUCountry("GB", "United Kingdom"));
                list.Add(new EUCountry("GR", "Greece"));
                list.Add(new EUCountry("HR", "Croatia"));
                list.Add(new EUCountry("HU", "Hungary"));
                list.Add(new EUCountry("IE", "Ireland"));
                list.Add(new EUCountry("IT", "Italy"));
                list.Add(new EUCountry("LT", "Lithuania"));
                list.Add(new EUCountry("LU", "Luxembourg"));
                list.Add(new EUCountry("LV", "Latvia"));
                list.Add(new EUCountry("MT", "Malta"));
                list.Add(new EUCountry("NL", "Netherlands"));
                list.Add(new EUCountry("PL", "Poland"));
                list.Add(new EUCountry("PT", "Portugal"));
                list.Add(new EUCountry("RO", "Romania"));
                list.Add(new EUCountry("SE", "Sweden"));
                list.Add(new EUCountry("SI", "Slovenia"));
                list.Add(new EUCountry("SK", "Slovakia"));
            }

            _Countries = list;
        }








    }
}
