namespace PriraVik.Becaon.WebServices.UploadScan
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="Arrival-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
	public partial class Arrivalscangrp : object, System.ComponentModel.INotifyPropertyChanged {
		
		private string trackdateField;
		
		private string tracklocationcodeField;
		
		private string trackscantimeField;
		
		private string tracksourcecdField;
		
		private string consnbrField;
		
		private string scanninglocidField;
		
		[System.Xml.Serialization.XmlElementAttribute("track-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackdate {
			get {
				return this.trackdateField;
			}
			set {
				this.trackdateField = value;
				RaisePropertyChanged("trackdate");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("track-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string tracklocationcode {
			get {
				return this.tracklocationcodeField;
			}
			set {
				this.tracklocationcodeField = value;
				RaisePropertyChanged("tracklocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackscantime {
			get {
				return this.trackscantimeField;
			}
			set {
				this.trackscantimeField = value;
				RaisePropertyChanged("trackscantime");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("track-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string tracksourcecd {
			get {
				return this.tracksourcecdField;
			}
			set {
				this.tracksourcecdField = value;
				RaisePropertyChanged("tracksourcecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("cons-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string consnbr {
			get {
				return this.consnbrField;
			}
			set {
				this.consnbrField = value;
				RaisePropertyChanged("consnbr");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("scanning-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string scanninglocid {
			get {
				return this.scanninglocidField;
			}
			set {
				this.scanninglocidField = value;
				RaisePropertyChanged("scanninglocid");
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
