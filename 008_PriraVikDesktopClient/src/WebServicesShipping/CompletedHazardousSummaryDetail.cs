namespace PriraVik.Desktop.Client.WebServicesShipping {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ship/v13")]
    public partial class CompletedHazardousSummaryDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string smallQuantityExceptionPackageCountField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string SmallQuantityExceptionPackageCount {
            get {
                return this.smallQuantityExceptionPackageCountField;
            }
            set {
                this.smallQuantityExceptionPackageCountField = value;
                this.RaisePropertyChanged("SmallQuantityExceptionPackageCount");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
