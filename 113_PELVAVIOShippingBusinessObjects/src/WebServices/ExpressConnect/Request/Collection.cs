/*
 * Bundles collection data under a Sender: a Contact written as COLLECTIONADDRESS, a SHIPDATE
 * string, preferred and alternate CollectTime windows and free-text instructions. Reusing Contact
 * means the address inside COLLECTIONADDRESS uses the same child names as a receiver or delivery
 * address. Each setter stores its field, then calls OnPropertyChanged with the property name.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class Collection : BaseModel
    {
        private Contact _CollectionAddress;

        /// <summary>
        /// ShipDate is a plain string, so no date type or format is enforced; the caller must write
        /// it in whatever form the receiving side expects.
        /// </summary>
        private String _ShipDate;

        /// <summary>
        /// The two windows are separate references; assigning one CollectTime to both makes later
        /// edits show up in PREFCOLLECTTIME and ALTCOLLECTTIME alike.
        /// </summary>
        private CollectTime _PreferredCollectTime;

        private CollectTime _AlternateCollectTime;

        private String _CollectionInstructions;

        public Collection()
        {
            
        }

        [XmlElement("COLLECTIONADDRESS")]
        public Contact CollectionAddress
        {
            [DebuggerStepThrough]
            get
            {
                return this._CollectionAddress;
            }
            set
            {
                this._CollectionAddress = value;
                OnPropertyChanged("CollectionAddress");
            }
        }

        [XmlElement("SHIPDATE")]
        public String ShipDate
        {
            [DebuggerStepThrough]
            get
            {
                return this._ShipDate;
            }
            set
            {
                this._ShipDate = value;
                OnPropertyChanged("ShipDate");
            }
        }

        [XmlElement("PREFCOLLECTTIME")]
        public CollectTime PreferredCollectTime
        {
            [DebuggerStepThrough]
            get
            {
                return this._PreferredCollectTime;
            }
            set
            {
                this._PreferredCollectTime = value;
                OnPropertyChanged("PreferredCollectTime");
            }
        }

        [XmlElement("ALTCOLLECTTIME")]
        public CollectTime AlternateCollectTime
        {
            [DebuggerStepThrough]
            get
            {
                return this._AlternateCollectTime;
            }
            set
            {
                this._AlternateCollectTime = value;
                OnPropertyChanged("AlternateCollectTime");
            }
        }

        /// <summary>
        /// Null instructions leave COLLINSTRUCTIONS out of the XML.
        /// </summary>
        [XmlElement("COLLINSTRUCTIONS")]
        public String CollectionInstructions
        {
            [DebuggerStepThrough]
            get
            {
                return this._CollectionInstructions;
            }
            set
            {
                this._CollectionInstructions = value;
                OnPropertyChanged("CollectionInstructions");
            }
        }
    }
}
