/*
 * Shapes one XML element with five ActivityRequest children, CONNOTE, LABEL, MANIFEST, INVOICE and
 * REQUIRED, and two string children, EMAILTO and EMAILFROM. Each property wraps a private field,
 * and its setter stores the value and then calls OnPropertyChanged with the property's own name.
 * XmlSerializer drops any child whose property is null, so only the children a caller assigns
 * appear in the output.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    /// <summary>
    /// Serializable concerns runtime serialization; the XML layout comes from the XmlElement
    /// attributes on the properties.
    /// </summary>
    [Serializable]
    public class ActivityPrint : BaseModel
    {
        private ActivityRequest _ConNote;

        private ActivityRequest _Label;

        private ActivityRequest _Manifest;

        private ActivityRequest _Invoice;

        private ActivityRequest _Required;

        private String _EmailTo;

        private String _EmailFrom;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object when
        /// reading XML; every field then starts null.
        /// </summary>
        public ActivityPrint()
        {

        }

        [XmlElement("CONNOTE")]
        public ActivityRequest ConNote
        {
            [DebuggerStepThrough]
            get
            {
                return this._ConNote;
            }
            set
            {
                // The field is written before OnPropertyChanged runs, so a handler that reads
                // ConNote sees the new value; the call happens even when the same reference is
                // assigned again.
                this._ConNote = value;
                OnPropertyChanged("ConNote");
            }
        }

        [XmlElement("LABEL")]
        public ActivityRequest Label
        {
            [DebuggerStepThrough]
            get
            {
                return this._Label;
            }
            set
            {
                this._Label = value;
                OnPropertyChanged("Label");
            }
        }

        [XmlElement("MANIFEST")]
        public ActivityRequest Manifest
        {
            [DebuggerStepThrough]
            get
            {
                return this._Manifest;
            }
            set
            {
                this._Manifest = value;
                OnPropertyChanged("Manifest");
            }
        }

        [XmlElement("INVOICE")]
        public ActivityRequest Invoice
        {
            [DebuggerStepThrough]
            get
            {
                return this._Invoice;
            }
            set
            {
                this._Invoice = value;
                OnPropertyChanged("Invoice");
            }
        }

        [XmlElement("REQUIRED")]
        public ActivityRequest Required
        {
            [DebuggerStepThrough]
            get
            {
                return this._Required;
            }
            set
            {
                this._Required = value;
                OnPropertyChanged("Required");
            }
        }

        /// <summary>
        /// EMAILTO and EMAILFROM are plain strings; nothing here checks their format.
        /// </summary>
        [XmlElement("EMAILTO")]
        public String EmailTo
        {
            [DebuggerStepThrough]
            get
            {
                return this._EmailTo;
            }
            set
            {
                this._EmailTo = value;
                OnPropertyChanged("EmailTo");
            }
        }

        [XmlElement("EMAILFROM")]
        public String EmailFrom
        {
            [DebuggerStepThrough]
            get
            {
                return this._EmailFrom;
            }
            set
            {
                this._EmailFrom = value;
                OnPropertyChanged("EmailFrom");
            }
        }
    }
}
