using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace PriraVik.Shipping.WebServices.EmailLabels.WebShip
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://priravik.com/ws/openship/v13")]
    public class ShippingDocumentFormat : INotifyPropertyChanged
    {
        private ShippingDocumentDispositionDetail[] dispositionsField;

        private LinearMeasure topOfPageOffsetField;

        private ShippingDocumentImageType imageTypeField;

        private bool imageTypeFieldSpecified;

        private ShippingDocumentStockType stockTypeField;

        private bool stockTypeFieldSpecified;

        private bool provideInstructionsField;

        private bool provideInstructionsFieldSpecified;

        private DocumentFormatOptionType[] optionsRequestedField;

        private Localization localizationField;

        private string customDocumentIdentifierField;

        [System.Xml.Serialization.XmlElementAttribute("Dispositions", Order = 0)]
        public ShippingDocumentDispositionDetail[] Dispositions
        {
            get
            {
                return dispositionsField;
            }
            set
            {
                dispositionsField = value;
                this.RaisePropertyChanged("Dispositions");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public LinearMeasure TopOfPageOffset
        {
            get
            {
                return topOfPageOffsetField;
            }
            set
            {
                topOfPageOffsetField = value;
                this.RaisePropertyChanged("TopOfPageOffset");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public ShippingDocumentImageType ImageType
        {
            get
            {
                return imageTypeField;
            }
            set
            {
                imageTypeField = value;
                this.RaisePropertyChanged("ImageType");
            }
        }

        [XmlIgnore]
        public bool ImageTypeSpecified
        {
            get
            {
                return imageTypeFieldSpecified;
            }
            set
            {
                imageTypeFieldSpecified = value;
                this.RaisePropertyChanged("ImageTypeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public ShippingDocumentStockType StockType
        {
            get
            {
                return stockTypeField;
            }
            set
            {
                stockTypeField = value;
                this.RaisePropertyChanged("StockType");
            }
        }

        [XmlIgnore]
        public bool StockTypeSpecified
        {
            get
            {
                return stockTypeFieldSpecified;
            }
            set
            {
                stockTypeFieldSpecified = value;
                this.RaisePropertyChanged("StockTypeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool ProvideInstructions
        {
            get
            {
                return provideInstructionsField;
            }
            set
            {
                provideInstructionsField = value;
                this.RaisePropertyChanged("ProvideInstructions");
            }
        }

        [XmlIgnore]
        public bool ProvideInstructionsSpecified
        {
            get
            {
                return provideInstructionsFieldSpecified;
            }
            set
            {
                provideInstructionsFieldSpecified = value;
                this.RaisePropertyChanged("ProvideInstructionsSpecified");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Options", IsNullable = false)]
        public DocumentFormatOptionType[] OptionsRequested
        {
            get
            {
                return optionsRequestedField;
            }
            set
            {
                optionsRequestedField = value;
                this.RaisePropertyChanged("OptionsRequested");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public Localization Localization
        {
            get
            {
                return localizationField;
            }
            set
            {
                localizationField = value;
                this.RaisePropertyChanged("Localization");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string CustomDocumentIdentifier
        {
            get
            {
                return customDocumentIdentifierField;
            }
            set
            {
                customDocumentIdentifierField = value;
                this.RaisePropertyChanged("CustomDocumentIdentifier");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
