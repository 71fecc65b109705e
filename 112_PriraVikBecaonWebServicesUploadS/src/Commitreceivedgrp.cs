namespace PriraVik.Becaon.WebServices.UploadScan
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="Commit-received-grp", Namespace="http://xmlns.priravik.com/masterlist")]
	public partial class Commitreceivedgrp : object, System.ComponentModel.INotifyPropertyChanged {
		
		private string svccommittimestampField;
		
		private string imsreturncorpbaseservicecdField;
		
		private string imsreturnpackagingtypecdField;
		
		private string imsreturnorigincountrycodeField;
		
		private string imsreturnoriginlocationcodeField;
		
		private string imsreturnshipdateField;
		
		private string imsreturncommodityField;
		
		private string imsreturndestcitynameField;
		
		private string imsreturndestcountrycodeField;
		
		private string imsreturndestpostalcodeField;
		
		private string imsreturndestserviceareaField;
		
		private string imsreturndeststatecodeField;
		
		private string imsreturndocnondocflagField;
		
		private string imsreturnorigincitynameField;
		
		private string imsreturnoriginstatecodeField;
		
		private string imsreturnspecialhandlingcdgrpField;
		
		private string imsreturnoriginpostalcodeField;
		
		private string imsreturnbrokercitynameField;
		
		private string imsreturnbrokercountrycodeField;
		
		private string imsreturnbrokerlocationcodeField;
		
		private string imsreturnbrokerpostalcodeField;
		
		private string imsreturnbrokerstatecodeField;
		
		private string imsreturndestlocationcodeField;
		
		[System.Xml.Serialization.XmlElementAttribute("svc-commit-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string svccommittimestamp {
			get {
				return this.svccommittimestampField;
			}
			set {
				this.svccommittimestampField = value;
				RaisePropertyChanged("svccommittimestamp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-corp-base-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturncorpbaseservicecd {
			get {
				return this.imsreturncorpbaseservicecdField;
			}
			set {
				this.imsreturncorpbaseservicecdField = value;
				RaisePropertyChanged("imsreturncorpbaseservicecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-packaging-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnpackagingtypecd {
			get {
				return this.imsreturnpackagingtypecdField;
			}
			set {
				this.imsreturnpackagingtypecdField = value;
				RaisePropertyChanged("imsreturnpackagingtypecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-origin-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnorigincountrycode {
			get {
				return this.imsreturnorigincountrycodeField;
			}
			set {
				this.imsreturnorigincountrycodeField = value;
				RaisePropertyChanged("imsreturnorigincountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-origin-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnoriginlocationcode {
			get {
				return this.imsreturnoriginlocationcodeField;
			}
			set {
				this.imsreturnoriginlocationcodeField = value;
				RaisePropertyChanged("imsreturnoriginlocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnshipdate {
			get {
				return this.imsreturnshipdateField;
			}
			set {
				this.imsreturnshipdateField = value;
				RaisePropertyChanged("imsreturnshipdate");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-commodity", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturncommodity {
			get {
				return this.imsreturncommodityField;
			}
			set {
				this.imsreturncommodityField = value;
				RaisePropertyChanged("imsreturncommodity");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-dest-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturndestcityname {
			get {
				return this.imsreturndestcitynameField;
			}
			set {
				this.imsreturndestcitynameField = value;
				RaisePropertyChanged("imsreturndestcityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-dest-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturndestcountrycode {
			get {
				return this.imsreturndestcountrycodeField;
			}
			set {
				this.imsreturndestcountrycodeField = value;
				RaisePropertyChanged("imsreturndestcountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-dest-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturndestpostalcode {
			get {
				return this.imsreturndestpostalcodeField;
			}
			set {
				this.imsreturndestpostalcodeField = value;
				RaisePropertyChanged("imsreturndestpostalcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-dest-service-area", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturndestservicearea {
			get {
				return this.imsreturndestserviceareaField;
			}
			set {
				this.imsreturndestserviceareaField = value;
				RaisePropertyChanged("imsreturndestservicearea");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-dest-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturndeststatecode {
			get {
				return this.imsreturndeststatecodeField;
			}
			set {
				this.imsreturndeststatecodeField = value;
				RaisePropertyChanged("imsreturndeststatecode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-doc-nondoc-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturndocnondocflag {
			get {
				return this.imsreturndocnondocflagField;
			}
			set {
				this.imsreturndocnondocflagField = value;
				RaisePropertyChanged("imsreturndocnondocflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-origin-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnorigincityname {
			get {
				return this.imsreturnorigincitynameField;
			}
			set {
				this.imsreturnorigincitynameField = value;
				RaisePropertyChanged("imsreturnorigincityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-origin-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnoriginstatecode {
			get {
				return this.imsreturnoriginstatecodeField;
			}
			set {
				this.imsreturnoriginstatecodeField = value;
				RaisePropertyChanged("imsreturnoriginstatecode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-special-handling-cd-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnspecialhandlingcdgrp {
			get {
				return this.imsreturnspecialhandlingcdgrpField;
			}
			set {
				this.imsreturnspecialhandlingcdgrpField = value;
				RaisePropertyChanged("imsreturnspecialhandlingcdgrp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-origin-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnoriginpostalcode {
			get {
				return this.imsreturnoriginpostalcodeField;
			}
			set {
				this.imsreturnoriginpostalcodeField = value;
				RaisePropertyChanged("imsreturnoriginpostalcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-broker-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnbrokercityname {
			get {
				return this.imsreturnbrokercitynameField;
			}
			set {
				this.imsreturnbrokercitynameField = value;
				RaisePropertyChanged("imsreturnbrokercityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-broker-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnbrokercountrycode {
			get {
				return this.imsreturnbrokercountrycodeField;
			}
			set {
				this.imsreturnbrokercountrycodeField = value;
				RaisePropertyChanged("imsreturnbrokercountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-broker-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnbrokerlocationcode {
			get {
				return this.imsreturnbrokerlocationcodeField;
			}
			set {
				this.imsreturnbrokerlocationcodeField = value;
				RaisePropertyChanged("imsreturnbrokerlocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-broker-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnbrokerpostalcode {
			get {
				return this.imsreturnbrokerpostalcodeField;
			}
			set {
				this.imsreturnbrokerpostalcodeField = value;
				RaisePropertyChanged("imsreturnbrokerpostalcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-broker-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturnbrokerstatecode {
			get {
				return this.imsreturnbrokerstatecodeField;
			}
			set {
				this.imsreturnbrokerstatecodeField = value;
				RaisePropertyChanged("imsreturnbrokerstatecode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ims-return-dest-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string imsreturndestlocationcode {
			get {
				return this.imsreturndestlocationcodeField;
			}
			set {
				this.imsreturndestlocationcodeField = value;
				RaisePropertyChanged("imsreturndestlocationcode");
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
