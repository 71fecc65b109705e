/*
 * Extends Contact with one COLLECTION element; XmlSerializer writes the inherited Contact elements
 * first and COLLECTION after them.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class Sender : Contact
    {
        /// <summary>
        /// A null Collection leaves only the sender's own address and contact elements.
        /// </summary>
        private Collection _Collection;

        public Sender()
        {
            
        }

        [XmlElement("COLLECTION")]
        public Collection Collection
        {
            [DebuggerStepThrough]
            get
            {
                return this._Collection;
            }
            set
            {
                this._Collection = value;
                OnPropertyChanged("Collection");
            }
        }
    }
}
