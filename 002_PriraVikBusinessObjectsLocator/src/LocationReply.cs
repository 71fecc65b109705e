/*
 * Carries the result of a location search: an error flag, message text, the found Location objects
 * and the imported values. The constructor leaves neither list null, and
 * ImportValuesToExportOrPrint turns the imported values into a dictionary keyed by description.
 */
using System.ComponentModel;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.BusinessObjects.Locator
{
    public class LocationReply
    {
        #region Private Properties
        private List<BatchImportedValue> _ImportValues;
        #endregion
        #region Public Properties

        [Description("Error")]
        public bool Error { get; set; }

        [Description("Messages")]
        public string Messages { get; set; }

        [Description("Locations")]
        public List<Location> Locations { get; set; }


        [Description("Import Values")]
        public  List<BatchImportedValue> ImportValues
        {
            get { return _ImportValues; }
            set { _ImportValues = value; }
        }

        /// <summary>
        /// Builds a new dictionary on each read, keyed by each value's Description; when two values
        /// share a Description, the first in the list wins, e.g. [A:1, A:2] gives {A:1}. A null
        /// list gives an empty dictionary, and a null Description makes ContainsKey throw.
        /// </summary>
        public Dictionary<string, object> ImportValuesToExportOrPrint
        {

            get
            {
                Dictionary<string, object> ImportValues = new Dictionary<string, object>();

                if (this.ImportValues != null)
                {

                    foreach (BatchImportedValue biv in this.ImportValues)
                    {
                        if (!ImportValues.ContainsKey(biv.Description))
                        {
                            ImportValues.Add(biv.Description, biv.Value);
                        }
                    }
                }

                return ImportValues;
            }

        }
        #endregion

        public LocationReply ()
        {
            this.Error = false;
            this.Messages = "";
            this.Locations = new List<Location>();
            this.ImportValues = new List<BatchImportedValue>();
        }
    }
}
