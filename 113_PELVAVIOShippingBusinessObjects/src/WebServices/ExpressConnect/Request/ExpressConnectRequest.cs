/*
 * Root of the XML document: XmlRoot names it ESHIPPER, and it nests LOGIN, CONSIGNMENTBATCH and
 * ACTIVITY. Properties left null are not written, so a request can carry the batch, the activity,
 * or both.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    /// <summary>
    /// XmlRoot only applies when this type is the one handed to XmlSerializer; nested inside
    /// another type it would take its property's element name.
    /// </summary>
    [Serializable]
    [XmlRoot("ESHIPPER")]
    public class ExpressConnectRequest : BaseModel
    {
        private Login _Login;

        private ConsignmentBatch _ConsignmentBatch;

        private Activity _Activity;

        /// <summary>
        /// All three parts start null; set only those the call needs.
        /// </summary>
        public ExpressConnectRequest()
        {
            
        }

        [XmlElement("LOGIN")]
        public Login Login
        {
            [DebuggerStepThrough]
            get
            {
                return this._Login;
            }
            set
            {
                this._Login = value;
                OnPropertyChanged("Login");
            }
        }

        [XmlElement("CONSIGNMENTBATCH")]
        public ConsignmentBatch ConsignmentBatch
        {
            [DebuggerStepThrough]
            get
            {
                return this._ConsignmentBatch;
            }
            set
            {
                this._ConsignmentBatch = value;
                OnPropertyChanged("ConsignmentBatch");
            }
        }

        [XmlElement("ACTIVITY")]
        public Activity Activity
        {
            [DebuggerStepThrough]
            get
            {
                return this._Activity;
            }
            set
            {
                this._Activity = value;
                OnPropertyChanged("Activity");
            }
        }
    }
}
