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
    public class NaftaCommodityDetail : INotifyPropertyChanged
    {
        private NaftaPreferenceCriterionCode preferenceCriterionField;

        private bool preferenceCriterionFieldSpecified;

        private NaftaProducerDeterminationCode producerDeterminationField;

        private bool producerDeterminationFieldSpecified;

        private string producerIdField;

        private NaftaNetCostMethodCode netCostMethodField;

        private bool netCostMethodFieldSpecified;

        private DateRange netCostDateRangeField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public NaftaPreferenceCriterionCode PreferenceCriterion
        {
            get
            {
                return preferenceCriterionField;
            }
            set
            {
                preferenceCriterionField = value;
                this.RaisePropertyChanged("PreferenceCriterion");
            }
        }

        [XmlIgnore]
        public bool PreferenceCriterionSpecified
        {
            get
            {
                return preferenceCriterionFieldSpecified;
            }
            set
            {
                preferenceCriterionFieldSpecified = value;
                this.RaisePropertyChanged("PreferenceCriterionSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public NaftaProducerDeterminationCode ProducerDetermination
        {
            get
            {
                return producerDeterminationField;
            }
            set
            {
                producerDeterminationField = value;
                this.RaisePropertyChanged("ProducerDetermination");
            }
        }

        [XmlIgnore]
        public bool ProducerDeterminationSpecified
        {
            get
            {
                return producerDeterminationFieldSpecified;
            }
            set
            {
                producerDeterminationFieldSpecified = value;
                this.RaisePropertyChanged("ProducerDeterminationSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string ProducerId
        {
            get
            {
                return producerIdField;
            }
            set
            {
                producerIdField = value;
                this.RaisePropertyChanged("ProducerId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public NaftaNetCostMethodCode NetCostMethod
        {
            get
            {
                return netCostMethodField;
            }
            set
            {
                netCostMethodField = value;
                this.RaisePropertyChanged("NetCostMethod");
            }
        }

        [XmlIgnore]
        public bool NetCostMethodSpecified
        {
            get
            {
                return netCostMethodFieldSpecified;
            }
            set
            {
                netCostMethodFieldSpecified = value;
                this.RaisePropertyChanged("NetCostMethodSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public DateRange NetCostDateRange
        {
            get
            {
                return netCostDateRangeField;
            }
            set
            {
                netCostDateRangeField = value;
                this.RaisePropertyChanged("NetCostDateRange");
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
