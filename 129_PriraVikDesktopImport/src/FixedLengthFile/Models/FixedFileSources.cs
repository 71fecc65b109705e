/*
 * Serializable holder for a list of fixed-length file settings, with a derived list of their
 * source names. The constructor creates the list empty, but the setter can replace it with any
 * list, including null.
 */
using System;
using System.Collections.Generic;


namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    [Serializable()]
    public class FixedFileSources 
    {
        #region Variables
        private List<FixedLengthFileSettings> _Files;
        #endregion


        #region Properties
        public List<FixedLengthFileSettings> Files
        {
            get
            {
                return _Files;
            }
            set
            {
                _Files = value;
            }
        }

        /// <summary>
        /// Built fresh on every read in list order, so changing the returned list changes nothing
        /// here; a null or empty Files gives an empty list.
        /// </summary>
        public List<string> SourceName
        {
            get
            {
                if (Files == null || Files.Count == 0)
                    return new List<string>();
                else
                {
                    List<string> names = new List<string>();
                    foreach (FixedLengthFileSettings f in Files)
                    {
                        names.Add(f.SourceName);
                    }
                    return names;
                }
            }
        }
        #endregion

        #region Constructors
        public FixedFileSources()
        {
            Files = new List<FixedLengthFileSettings>();
        }
        #endregion
    }
}
