/*
 * One consignment in a batch: a CONREF string and a DETAILS block holding receiver, goods and
 * packages; ConsignmentBatch lists these as repeated CONSIGNMENT elements.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class Consignment : BaseModel
    {
        private String _ConRef;

        private Details _Details;

        public Consignment()
        {

        }

        [XmlElement("CONREF")]
        public String ConRef
        {
            [DebuggerStepThrough]
            get
            {
                return this._ConRef;
            }
            set
            {
                this._ConRef = value;
                OnPropertyChanged("ConRef");
            }
        }

        /// <summary>
        /// A null Details leaves the consignment with only its CONREF element.
        /// </summary>
        [XmlElement("DETAILS")]
        public Details Details
        {
            [DebuggerStepThrough]
            get
            {
                return this._Details;
            }
            set
            {
                this._Details = value;
                OnPropertyChanged("Details");
            }
        }
    }
}
