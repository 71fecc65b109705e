/*
 * Holds serializable settings for one batch auto-process job. The constructor gives every member a
 * value of -1 or an empty value. The read-only SingleFile and Folder flags are worked out again on
 * each read from DefaultFileName and WatchFolder.
 */
using PriraVik.Desktop.Integration.GUI.Models;


using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.IntegrationInteraction.Actions
{
    [Serializable]
    public class BatchAutoProcessSettings
    {
        public BatchAutoProcessSettings() {

            ParentID            = -1;
            BatchID             = -1;
            DefaultFileName     = "";
            WatchFolder         = "";
            OutputFolder        = "";
            FileBasedBatch      = false;
            UniqueID            = "";
            // Starts as an empty list rather than null, so items can be added without a null
            // check.
            Parameters          = new List<KeyValue>();
            SearchFilter        = "";

        }



        public int ParentID { get; set; }
        public int BatchID { get; set; }
        public string DefaultFileName { get; set; }
        public string WatchFolder { get; set; }
        public string OutputFolder { get; set; }
        /// <summary>
        /// This is a public field, not a property like the members around it.
        /// </summary>
        public string SearchFilter;
        public bool FileBasedBatch { get; set; }
        public List<KeyValue> Parameters { get; set; }
        public bool SingleFile
        {
            get
            {
                // Whitespace-only text such as "  " counts as unset and gives false, while "a.csv"
                // gives true.
                if( DefaultFileName == null || DefaultFileName.Trim() == "" )
                    return false;
                else
                    return true;
            }


        }

        public bool Folder 
        {
            get
            {
                // Uses the same test as SingleFile, applied to WatchFolder.
                if( WatchFolder == null || WatchFolder.Trim() == "" )
                    return false;
                else
                    return true;
            }

        }


        public string UniqueID { get; set; }
    
    }
}
