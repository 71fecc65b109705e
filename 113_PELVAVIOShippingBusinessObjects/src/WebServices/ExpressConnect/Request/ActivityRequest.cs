/*
 * Carries one reference string that XmlSerializer writes under CONNUMBER, CONREF or GROUPCODE, the
 * name picked by the ReferenceType value through XmlChoiceIdentifier; reading XML sets
 * ReferenceType from whichever of those elements appeared.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class ActivityRequest : BaseModel
    {
        private String _Reference;
        private ActivityRequestReferenceType _ReferenceType;

        public ActivityRequest()
        {

        }

        /// <summary>
        /// The element name follows ReferenceType, so set it along with Reference before
        /// serializing.
        /// </summary>
        [XmlElement("CONNUMBER", typeof(String))]
        [XmlElement("CONREF", typeof(String))]
        [XmlElement("GROUPCODE", typeof(String))]
        [XmlChoiceIdentifier("ReferenceType")]
        public String Reference
        {
            [DebuggerStepThrough]
            get
            {
                return this._Reference;
            }
            set
            {
                this._Reference = value;
                OnPropertyChanged("Reference");
            }
        }

        /// <summary>
        /// XmlIgnore keeps the selector itself out of the XML; it only steers which element name
        /// Reference gets.
        /// </summary>
        [XmlElement("ReferenceType")]
        [XmlIgnore()]
        public ActivityRequestReferenceType ReferenceType
        {
            [DebuggerStepThrough]
            get
            {
                return this._ReferenceType;
            }
            set
            {
                this._ReferenceType = value;
                OnPropertyChanged("ReferenceType");
            }
        }
    }
}
