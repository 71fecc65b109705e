using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Database Connection Verb (Server, Port, User, etc.)
    /// </summary>
    public class VerbItem
    {
        /// <summary>
        /// ID
        /// </summary>
        public int? DatabaseID { get; set;}
       
        /// <summary>
        /// Verb 
        /// </summary>
        public string Verb {get;set;}
    
        /// <summary>
        /// Description 
        /// </summary>
        public string Description {get;set;}
       
        /// <summary>
        /// Encrypt
        /// </summary>
        public bool Encrypt {get;set;}

        /// <summary>
        /// Required
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// ProviderID 
        /// </summary>
        public int? ProviderID {get;set;}

        /// <summary>
        /// Use File Browser
        /// </summary>
        public bool FileBrowser {get;set;}

        /// <summary>
        /// Allowed Values for Combo Box
        /// </summary>
        public List<string> AllowedValues { get; set; }

        /// <summary>
        /// Folder Browser
        /// </summary>
        public bool FolderBrowser { get; set; }

        /// <summary>
        /// PrettyAllowedValues
        /// </summary>
        public string PrettyAllowedValues
        {
            get
            {
                // Null or empty gives "". Values are sorted and trimmed, each followed by a comma
                // and two spaces, the last one too: {"b","a"} gives "a,  b,  ".
                if (AllowedValues == null || AllowedValues.Count == 0)
                {
                    return "";
                }
                string sb = "";
                foreach (string value in AllowedValues.OrderBy(k => k))
                {
                    sb = sb + value.Trim() + ",  ";
                }
                return sb;
            }
        }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public VerbItem()
        {
            DatabaseID = null;
            Verb = "";
            Description = "";
            Encrypt = false;
            Required = false;
            ProviderID = null;
            FileBrowser = false;
            // Starts as an empty list, not null; DataProviderVerb's constructor enumerates
            // AllowedValues directly.
            AllowedValues = new List<string>();
            FolderBrowser = false;
        }
    }
}
