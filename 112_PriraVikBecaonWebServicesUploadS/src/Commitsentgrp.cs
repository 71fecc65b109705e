namespace PriraVik.Becaon.WebServices.UploadScan
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="Commit-sent-grp", Namespace="http://xmlns.priravik.com/masterlist")]
	public partial class Commitsentgrp : object, System.ComponentModel.INotifyPropertyChanged {
		
		private string destlocationcodeField;
		
		private string destpostalcodeField;
		
		private string pickuproutenumberField;
		
		private string originlocationcodeField;
		
		private string shipdateField;
		
		private string destcountrycodeField;
		
		private string trackingitemformcdField;
		
		private string destinationcitynameField;
		
		private string destinationstatecodeField;
		
		private string commodityField;
		
		private string docnondocflagField;
		
		private string brokerpostalcodeField;
		
		private string brokercitynameField;
		
		private string brokerstatecodeField;
		
		private string brokerlocationcodeField;
		
		private string brokercountrycodeField;
		
		private string originpostalcodeField;
		
		private string origincountrycodeField;
		
		private string customscurrencycodeField;
		
		private string customsvalueField;
		
		private string packagingtypeField;
		
		private string origincitynameField;
		
		private string originstatecodeField;
		
		private string baseservicecdField;
		
		private string packageweightField;
		
		private string packageweightuomField;
		
		private CommitsentgrpSpecialhandlingcodearray specialhandlingcodearrayField;

		[System.Xml.Serialization.XmlElementAttribute("dest-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destlocationcode {
			get {
				return this.destlocationcodeField;
			}
			set {
				this.destlocationcodeField = value;
				RaisePropertyChanged("destlocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dest-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destpostalcode {
			get {
				return this.destpostalcodeField;
			}
			set {
				this.destpostalcodeField = value;
				RaisePropertyChanged("destpostalcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pickup-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pickuproutenumber {
			get {
				return this.pickuproutenumberField;
			}
			set {
				this.pickuproutenumberField = value;
				RaisePropertyChanged("pickuproutenumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string originlocationcode {
			get {
				return this.originlocationcodeField;
			}
			set {
				this.originlocationcodeField = value;
				RaisePropertyChanged("originlocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipdate {
			get {
				return this.shipdateField;
			}
			set {
				this.shipdateField = value;
				RaisePropertyChanged("shipdate");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dest-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destcountrycode {
			get {
				return this.destcountrycodeField;
			}
			set {
				this.destcountrycodeField = value;
				RaisePropertyChanged("destcountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("tracking-item-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackingitemformcd {
			get {
				return this.trackingitemformcdField;
			}
			set {
				this.trackingitemformcdField = value;
				RaisePropertyChanged("trackingitemformcd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("destination-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destinationcityname {
			get {
				return this.destinationcitynameField;
			}
			set {
				this.destinationcitynameField = value;
				RaisePropertyChanged("destinationcityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("destination-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destinationstatecode {
			get {
				return this.destinationstatecodeField;
			}
			set {
				this.destinationstatecodeField = value;
				RaisePropertyChanged("destinationstatecode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string commodity {
			get {
				return this.commodityField;
			}
			set {
				this.commodityField = value;
				RaisePropertyChanged("commodity");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("doc-nondoc-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string docnondocflag {
			get {
				return this.docnondocflagField;
			}
			set {
				this.docnondocflagField = value;
				RaisePropertyChanged("docnondocflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokerpostalcode {
			get {
				return this.brokerpostalcodeField;
			}
			set {
				this.brokerpostalcodeField = value;
				RaisePropertyChanged("brokerpostalcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokercityname {
			get {
				return this.brokercitynameField;
			}
			set {
				this.brokercitynameField = value;
				RaisePropertyChanged("brokercityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokerstatecode {
			get {
				return this.brokerstatecodeField;
			}
			set {
				this.brokerstatecodeField = value;
				RaisePropertyChanged("brokerstatecode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokerlocationcode {
			get {
				return this.brokerlocationcodeField;
			}
			set {
				this.brokerlocationcodeField = value;
				RaisePropertyChanged("brokerlocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokercountrycode {
			get {
				return this.brokercountrycodeField;
			}
			set {
				this.brokercountrycodeField = value;
				RaisePropertyChanged("brokercountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string originpostalcode {
			get {
				return this.originpostalcodeField;
			}
			set {
				this.originpostalcodeField = value;
				RaisePropertyChanged("originpostalcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string origincountrycode {
			get {
				return this.origincountrycodeField;
			}
			set {
				this.origincountrycodeField = value;
				RaisePropertyChanged("origincountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("customs-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string customscurrencycode {
			get {
				return this.customscurrencycodeField;
			}
			set {
				this.customscurrencycodeField = value;
				RaisePropertyChanged("customscurrencycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("customs-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string customsvalue {
			get {
				return this.customsvalueField;
			}
			set {
				this.customsvalueField = value;
				RaisePropertyChanged("customsvalue");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("packaging-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagingtype {
			get {
				return this.packagingtypeField;
			}
			set {
				this.packagingtypeField = value;
				RaisePropertyChanged("packagingtype");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string origincityname {
			get {
				return this.origincitynameField;
			}
			set {
				this.origincitynameField = value;
				RaisePropertyChanged("origincityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string originstatecode {
			get {
				return this.originstatecodeField;
			}
			set {
				this.originstatecodeField = value;
				RaisePropertyChanged("originstatecode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("base-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string baseservicecd {
			get {
				return this.baseservicecdField;
			}
			set {
				this.baseservicecdField = value;
				RaisePropertyChanged("baseservicecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packageweight {
			get {
				return this.packageweightField;
			}
			set {
				this.packageweightField = value;
				RaisePropertyChanged("packageweight");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packageweightuom {
			get {
				return this.packageweightuomField;
			}
			set {
				this.packageweightuomField = value;
				RaisePropertyChanged("packageweightuom");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public CommitsentgrpSpecialhandlingcodearray specialhandlingcodearray {
			get {
				return this.specialhandlingcodearrayField;
			}
			set {
				this.specialhandlingcodearrayField = value;
				RaisePropertyChanged("specialhandlingcodearray");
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
