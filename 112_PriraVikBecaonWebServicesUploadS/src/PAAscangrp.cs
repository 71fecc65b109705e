namespace PriraVik.Becaon.WebServices.UploadScan
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist", TypeName = "PAA-scan-grp")]
    public class PAAscangrp : System.ComponentModel.INotifyPropertyChanged
    {
        private string employeenumberField;

        private string trackdateField;

        private string trackexceptioncodeField;

        private string trackitemnumberField;

        private string tracklocationcodeField;

        private string trackscantimeField;

        private string tracktypeField;

        private string tracksourcecdField;

        private string trackgmtpostdateField;

        private string trackgmtposttimeField;

        private string trackingitemformcdField;

        private string tracktransmitcodeField;

        private string vendorairbillField;

        private string originpostalcodeField;

        private string postagepdamtField;

        private string postagepdamtcurrencycdField;

        private string postageinspdamtField;

        private string postageinspdcurrencycdField;

        private string destpstlcdField;

        private string shipmentaccptcircumstancecdField;

        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber
        {
            get
            {
                return this.employeenumberField;
            }
            set
            {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackdate
        {
            get
            {
                return this.trackdateField;
            }
            set
            {
                this.trackdateField = value;
                this.RaisePropertyChanged("trackdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-exception-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackexceptioncode
        {
            get
            {
                return this.trackexceptioncodeField;
            }
            set
            {
                this.trackexceptioncodeField = value;
                this.RaisePropertyChanged("trackexceptioncode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-item-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackitemnumber
        {
            get
            {
                return this.trackitemnumberField;
            }
            set
            {
                this.trackitemnumberField = value;
                this.RaisePropertyChanged("trackitemnumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracklocationcode
        {
            get
            {
                return this.tracklocationcodeField;
            }
            set
            {
                this.tracklocationcodeField = value;
                this.RaisePropertyChanged("tracklocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackscantime
        {
            get
            {
                return this.trackscantimeField;
            }
            set
            {
                this.trackscantimeField = value;
                this.RaisePropertyChanged("trackscantime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracktype
        {
            get
            {
                return this.tracktypeField;
            }
            set
            {
                this.tracktypeField = value;
                this.RaisePropertyChanged("tracktype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-source-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracksourcecd
        {
            get
            {
                return this.tracksourcecdField;
            }
            set
            {
                this.tracksourcecdField = value;
                this.RaisePropertyChanged("tracksourcecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackgmtpostdate
        {
            get
            {
                return this.trackgmtpostdateField;
            }
            set
            {
                this.trackgmtpostdateField = value;
                this.RaisePropertyChanged("trackgmtpostdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackgmtposttime
        {
            get
            {
                return this.trackgmtposttimeField;
            }
            set
            {
                this.trackgmtposttimeField = value;
                this.RaisePropertyChanged("trackgmtposttime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("tracking-item-form-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackingitemformcd
        {
            get
            {
                return this.trackingitemformcdField;
            }
            set
            {
                this.trackingitemformcdField = value;
                this.RaisePropertyChanged("trackingitemformcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-transmit-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracktransmitcode
        {
            get
            {
                return this.tracktransmitcodeField;
            }
            set
            {
                this.tracktransmitcodeField = value;
                this.RaisePropertyChanged("tracktransmitcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vendor-airbill", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vendorairbill
        {
            get
            {
                return this.vendorairbillField;
            }
            set
            {
                this.vendorairbillField = value;
                this.RaisePropertyChanged("vendorairbill");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("origin-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originpostalcode
        {
            get
            {
                return this.originpostalcodeField;
            }
            set
            {
                this.originpostalcodeField = value;
                this.RaisePropertyChanged("originpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("postage-pd-amt", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postagepdamt
        {
            get
            {
                return this.postagepdamtField;
            }
            set
            {
                this.postagepdamtField = value;
                this.RaisePropertyChanged("postagepdamt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("postage-pd-amt-currency-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postagepdamtcurrencycd
        {
            get
            {
                return this.postagepdamtcurrencycdField;
            }
            set
            {
                this.postagepdamtcurrencycdField = value;
                this.RaisePropertyChanged("postagepdamtcurrencycd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("postage-ins-pd-amt", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postageinspdamt
        {
            get
            {
                return this.postageinspdamtField;
            }
            set
            {
                this.postageinspdamtField = value;
                this.RaisePropertyChanged("postageinspdamt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("postage-ins-pd-currency-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postageinspdcurrencycd
        {
            get
            {
                return this.postageinspdcurrencycdField;
            }
            set
            {
                this.postageinspdcurrencycdField = value;
                this.RaisePropertyChanged("postageinspdcurrencycd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dest-pstl-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destpstlcd
        {
            get
            {
                return this.destpstlcdField;
            }
            set
            {
                this.destpstlcdField = value;
                this.RaisePropertyChanged("destpstlcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipment-accpt-circumstance-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentaccptcircumstancecd
        {
            get
            {
                return this.shipmentaccptcircumstancecdField;
            }
            set
            {
                this.shipmentaccptcircumstancecdField = value;
                this.RaisePropertyChanged("shipmentaccptcircumstancecd");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
