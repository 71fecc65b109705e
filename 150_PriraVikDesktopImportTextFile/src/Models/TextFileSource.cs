using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Import.TextFile.Models
{
    /// <summary>
    /// This class will hold a list of TextFile Objects and their settings for use
    /// with import definitions.
    /// </summary>
    [Serializable]
    public class TextFileSource
    {
        /// <summary>
        /// Private holds the list of TextFile objects in this source
        /// </summary>
        private List<TextFile> _Files = null;

        /// <summary>
        /// Get or Set the list of Textfile objects
        /// </summary>
        public List<TextFile> Files
        {
            get { return _Files; }
            // The constructor allocates this list, but the setter accepts null.
            set { _Files = value; }
        } // End property Files

        /// <summary>
        /// Get text list of the current source names for this source object
        /// </summary>
        public List<String> SourceName
        {
            // Returns one name per file, in order, with duplicates kept. It never returns null.
            // Each read builds a new list, so changing it does not change Files.
            get
            {
                if (Files == null || Files.Count == 0)
                    return new List<string>();
                else
                {
                    List<String> names = new List<string>();
                    foreach (TextFile f in Files)
                    {
                        names.Add(f.SourceName);
                    }
                    return names;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TextFileSource()
        {
            //just ensure files are never null
            Files = new List<TextFile>();
        }

    } // End Class TextFileSource
}
