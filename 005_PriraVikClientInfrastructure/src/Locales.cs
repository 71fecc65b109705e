/*
 * Supplies the list of client locales from an XML file in the core library folder, and creates
 * that file with a built-in list of fourteen locales when it is missing. Locale is the serialized
 * item, and Locales.Load reads or creates the file and returns the list sorted by Description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using PriraVik.ProductLauncher.Library;


namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Class for holding data about what locales are supported for the client.
    /// </summary>
    public class Locale
    {
        /// <summary>
        /// Language code
        /// </summary>
        public string LanguageCode { get; set; }

        /// <summary>
        /// Local code.
        /// </summary>
        public string LocaleCode { get; set; }

        /// <summary>
        /// Description of this local.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Properties start as empty strings, so elements missing from the XML deserialize as ""
        /// rather than null.
        /// </summary>
        public Locale()
        {
            this.LanguageCode = "";
            this.LocaleCode = "";
            this.Description = "";
        }
    }

    public class Locales
    {
        /// <summary>
        /// The file name is appended directly to Paths.CoreLibraryPath; no separator is added
        /// between them.
        /// </summary>
        private string fileName = "Locales.xml";
        private string _path = "";
        public Locales()
        {
            _path = Paths.CoreLibraryPath + this.fileName;
        }

        public List<Locale> Load() 
        {
            List<Locale> localeList = new List<Locale>();
            // eatError becomes true once the file exists, whether or not it parses; only a missing
            // file leads to writing the default list.
            bool eatError = false;

            if (File.Exists(_path))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(_path))
                    {
                        XmlSerializer x = new XmlSerializer(typeof(List<Locale>));
                        localeList = (List<Locale>)x.Deserialize(reader);
                        eatError = true;
                    }

                }
                catch (Exception)
                {
                    // A file that exists but fails to parse is kept on disk, and Load then returns
                    // an empty list.
                    eatError = true;
                }
            }
            else
            {
                eatError = false;
            }

            // If the file does not exist then we want to write out the file identifying the locales
            if (!eatError)
            {
                // An empty LocaleCode marks a language with no region: English is EN with no
                // region, while French (Canada) is FR with CA.
                localeList.Clear();
                localeList.Add(new Locale() { Description = "English", LocaleCode = "", LanguageCode = "EN" });
                localeList.Add(new Locale() { Description = "Spanish (Latin American)", LocaleCode = "ES", LanguageCode = "ES" });
                localeList.Add(new Locale() { Description = "Spanish (North America)", LocaleCode = "US", LanguageCode = "ES" });
                localeList.Add(new Locale() { Description = "French (Canada)", LocaleCode = "CA", LanguageCode = "FR" });
                localeList.Add(new Locale() { Description = "French", LocaleCode = "", LanguageCode = "FR" });
                localeList.Add(new Locale() { Description = "Italian", LocaleCode = "", LanguageCode = "IT" });
                localeList.Add(new Locale() { Description = "Kanji (Japan)", LocaleCode = "", LanguageCode = "JA" });
                localeList.Add(new Locale() { Description = "Korean", LocaleCode = "", LanguageCode = "KO" });
                localeList.Add(new Locale() { Description = "Dutch", LocaleCode = "", LanguageCode = "NL" });
                localeList.Add(new Locale() { Description = "Portuguese (Latin America)", LocaleCode = "", LanguageCode = "PT" });
                localeList.Add(new Locale() { Description = "Swedish", LocaleCode = "", LanguageCode = "SV" });
                localeList.Add(new Locale() { Description = "Chinese (simplified)", LocaleCode = "CN", LanguageCode = "ZH" });
                localeList.Add(new Locale() { Description = "Chinese (Taiwan)", LocaleCode = "TW", LanguageCode = "ZH" });
                localeList.Add(new Locale() { Description = "Chinese (Hong Kong)", LocaleCode = "HK", LanguageCode = "ZH" });

                if (File.Exists(_path))
                    File.Delete(_path);

                using (StreamWriter writer = new StreamWriter(_path))
                {
                    XmlSerializer x = new XmlSerializer(typeof(List<Locale>));
                    x.Serialize(writer, localeList);
                }
                // Errors while writing the default file are not caught and reach the caller of
                // Load.
                FileIOSecurity.AdjustReadWriteFile(_path);
            }
            // Sorting happens on every return path, so callers always get the list ordered by
            // Description, e.g. Chinese (Hong Kong), Chinese (simplified), Chinese (Taiwan),
            // Dutch, English.
            List<Locale> returnVal = localeList.OrderBy(k => k.Description).ToList();
            return returnVal;
        }
    }
}
