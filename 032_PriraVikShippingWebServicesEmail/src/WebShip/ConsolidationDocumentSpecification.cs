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
    public class ConsolidationDocumentSpecification : INotifyPropertyChanged
    {
        private RequestedConsolidationDocumentType[] consolidationDocumentTypesField;

        private CondensedCrnReportDetail condensedCrnReportDetailField;

        private ConsolidatedCommercialInvoiceDetail consolidatedCommercialInvoiceDetailField;

        private CustomConsolidationDocumentDetail[] customDocumentDetailsField;

        private ConsolidationCustomsLinehaulReportDetail consolidatedCustomsLinehaulReportDetailField;

        private ConsolidatedPartyReportDetail consolidatedPartyReportDetailField;

        private ConsolidatedSoldToSummaryReportDetail consolidatedSoldToSummaryReportDetailField;

        private CustomsPackingListDetail customsPackingListDetailField;

        private CrnReportDetail crnReportDetailField;

        private CommoditiesByTrackingNumberReportDetail commoditiesByTrackingNumberDetailField;

        [System.Xml.Serialization.XmlElementAttribute("ConsolidationDocumentTypes", Order = 0)]
        public RequestedConsolidationDocumentType[] ConsolidationDocumentTypes
        {
            get
            {
                return consolidationDocumentTypesField;
            }
            set
            {
                consolidationDocumentTypesField = value;
                this.RaisePropertyChanged("ConsolidationDocumentTypes");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public CondensedCrnReportDetail CondensedCrnReportDetail
        {
            get
            {
                return condensedCrnReportDetailField;
            }
            set
            {
                condensedCrnReportDetailField = value;
                this.RaisePropertyChanged("CondensedCrnReportDetail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public ConsolidatedCommercialInvoiceDetail ConsolidatedCommercialInvoiceDetail
        {
            get
            {
                return consolidatedCommercialInvoiceDetailField;
            }
            set
            {
                consolidatedCommercialInvoiceDetailField = value;
                this.RaisePropertyChanged("ConsolidatedCommercialInvoiceDetail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CustomDocumentDetails", Order = 3)]
        public CustomConsolidationDocumentDetail[] CustomDocumentDetails
        {
            get
            {
                return customDocumentDetailsField;
            }
            set
            {
                customDocumentDetailsField = value;
                this.RaisePropertyChanged("CustomDocumentDetails");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public ConsolidationCustomsLinehaulReportDetail ConsolidatedCustomsLinehaulReportDetail
        {
            get
            {
                return consolidatedCustomsLinehaulReportDetailField;
            }
            set
            {
                consolidatedCustomsLinehaulReportDetailField = value;
                this.RaisePropertyChanged("ConsolidatedCustomsLinehaulReportDetail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public ConsolidatedPartyReportDetail ConsolidatedPartyReportDetail
        {
            get
            {
                return consolidatedPartyReportDetailField;
            }
            set
            {
                consolidatedPartyReportDetailField = value;
                this.RaisePropertyChanged("ConsolidatedPartyReportDetail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public ConsolidatedSoldToSummaryReportDetail ConsolidatedSoldToSummaryReportDetail
        {
            get
            {
                return consolidatedSoldToSummaryReportDetailField;
            }
            set
            {
                consolidatedSoldToSummaryReportDetailField = value;
                this.RaisePropertyChanged("ConsolidatedSoldToSummaryReportDetail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public CustomsPackingListDetail CustomsPackingListDetail
        {
            get
            {
                return customsPackingListDetailField;
            }
            set
            {
                customsPackingListDetailField = value;
                this.RaisePropertyChanged("CustomsPackingListDetail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public CrnReportDetail CrnReportDetail
        {
            get
            {
                return crnReportDetailField;
            }
            set
            {
                crnReportDetailField = value;
                this.RaisePropertyChanged("CrnReportDetail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public CommoditiesByTrackingNumberReportDetail CommoditiesByTrackingNumberDetail
        {
            get
            {
                return commoditiesByTrackingNumberDetailField;
            }
            set
            {
                commoditiesByTrackingNumberDetailField = value;
                this.RaisePropertyChanged("CommoditiesByTrackingNumberDetail");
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
