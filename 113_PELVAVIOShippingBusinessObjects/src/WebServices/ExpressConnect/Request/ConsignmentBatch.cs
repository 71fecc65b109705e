/*
 * Groups consignments that share one Sender and a GROUPCODE, forming the CONSIGNMENTBATCH element
 * of ExpressConnectRequest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class ConsignmentBatch : BaseModel
    {
        private String _GroupCode;

        private Sender _Sender;

        /// <summary>
        /// The list starts null and the constructor does not create it, so callers must assign a
        /// list before adding; a null or empty list writes no CONSIGNMENT element.
        /// </summary>
        private List<Consignment> _Consignments;

        public ConsignmentBatch()
        {
            
        }

        [XmlElement("GROUPCODE")]
        public String GroupCode
        {
            [DebuggerStepThrough]
            get
            {
                return this._GroupCode;
            }
            set
            {
                this._GroupCode = value;
                OnPropertyChanged("GroupCode");
            }
        }

        [XmlElement("SENDER")]
        public Sender Sender
        {
            [DebuggerStepThrough]
            get
            {
                return this._Sender;
            }
            set
            {
                this._Sender = value;
                OnPropertyChanged("Sender");
            }
        }

        /// <summary>
        /// XmlElement on a list writes each Consignment as its own CONSIGNMENT element directly
        /// under the batch, with no wrapping element; a list with two entries gives two sibling
        /// CONSIGNMENT elements.
        /// </summary>
        [XmlElement("CONSIGNMENT")]
        public List<Consignment> Consignments
        {
            [DebuggerStepThrough]
            get
            {
                return this._Consignments;
            }
            set
            {
                this._Consignments = value;
                OnPropertyChanged("Consignments");
            }
        }
    }
}
