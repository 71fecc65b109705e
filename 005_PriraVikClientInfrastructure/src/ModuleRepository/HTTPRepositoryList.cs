/*
 * Provides the HTTP locations the toolbox downloads from: three built-in entries, optionally
 * merged with locations read from ToolboxDownloadLocations.xml under Paths.CoreLibraryPath. Items
 * rebuilds the list and reads the file again on every access.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public class HTTPRepositoryItem
    {
        public String Name { get; set; }


        public String URL { get; set; }


        public Boolean Default { get; set; }
    }

    public static class HTTPRepositoryList
    {
        /// <summary>
        /// When the file yields at least one entry, the file's entries come first and a built-in
        /// entry is appended only if its URL is not yet in the list. The two production entries
        /// share one URL, so once the first is appended the second is skipped: a file with one
        /// unrelated entry gives a list of three, not four.
        /// </summary>
        public static List<HTTPRepositoryItem> Items
        {
            get
            {
                List<HTTPRepositoryItem> _items = new List<HTTPRepositoryItem>();
                _items.Add(new HTTPRepositoryItem { Name = "Production", Default = true, URL = "https://www.vendor.example/Toolbox/" });
                _items.Add(new HTTPRepositoryItem { Name = "Production HTTPS", Default = false, URL = "https://www.vendor.example/Toolbox/" });
                _items.Add(new HTTPRepositoryItem { Name = "Beta L6", Default = false, URL = "https://wwwtest.vendor.example/Toolbox/" });

                //check for any overrides
                List<HTTPRepositoryItem> customerLocs = LoadToolboxLocations();
                if (customerLocs.Count > 0)
                {
                    foreach (HTTPRepositoryItem item in _items)
                    {
                        if (customerLocs.Count((k1) => k1.URL == item.URL) < 1)
                            customerLocs.Add(item);
                    }
                    return customerLocs;
                }
                return _items;
            }
            
        }

        static string path
        {
            get
            {
                return System.IO.Path.Combine(Paths.CoreLibraryPath, "ToolboxDownloadLocations.xml");
            }
        }

        /// <summary>
        /// Any error while reading or deserializing is swallowed and yields an empty list, which
        /// Items treats the same as no file.
        /// </summary>
        static List<HTTPRepositoryItem> LoadToolboxLocations()
        {
            List<HTTPRepositoryItem> l = new List<HTTPRepositoryItem>();
            try
            {
                if (System.IO.File.Exists(path))
                {
                    using (System.IO.StreamReader rd = new System.IO.StreamReader(path))
                    {
                        XmlSerializer x = new XmlSerializer(l.GetType());
                        l = (List<HTTPRepositoryItem>)x.Deserialize(rd);
                    }
                    return l;
                }
            }
            catch (Exception)
            {
                //cant load custom developer locations
            }
            return l;  //return the list of customer locations
        }

        static void WriteToolboxLocations(List<HTTPRepositoryItem> l)
        {
            //write to location format

            try
            {
                // The existing file is deleted before writing; failures are swallowed, so the
                // caller gets no signal when the write did not happen.
                if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
                using (System.IO.StreamWriter w = new System.IO.StreamWriter(path))
                {
                    XmlSerializer x = new XmlSerializer(l.GetType());
                    x.Serialize(w, l);
                }
            }
            catch (Exception)
            {
                //cant write custom developer locations
            }

        }
    }
}
