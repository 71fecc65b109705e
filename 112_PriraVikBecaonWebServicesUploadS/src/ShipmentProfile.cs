namespace PriraVik.Becaon.WebServices.UploadScan {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
	public class ShipmentProfile : object, System.ComponentModel.INotifyPropertyChanged {
		
		private string shipmentweightuomField;
		
		private ShipmentProfileAssoctrackingnumbermd assoctrackingnumbermdField;
		
		private string lparstateField;
		
		private string commitstatusField;
		
		private string dimsourceField;
		
		private string packageweightsourceField;
		
		private Shipmentstatusgrp shipmentstatusgrpField;
		
		private Businessentitiesgrp businessentitiesgrpField;
		
		private string c2001icdversionnbrField;
		
		private string deliverylocationcodeField;
		
		private string seppkgtypecdField;
		
		private string destlocationcodeField;
		
		private string destpostalcodeField;
		
		private string lpardispositionstatecdField;
		
		private Lastknowntracklocationgrp lastknowntracklocationgroupField;
		
		private Lastknownsortlocationgrp lastknownsortlocationgroupField;
		
		private ShipmentProfileSpecialhandlingcdgrp specialhandlingcdgrpField;
		
		private string masterairbillnumberField;
		
		private string pickuproutenumberField;
		
		private string receivedbynameField;
		
		private string recipientaddressdescField;
		
		private string recipientnameField;
		
		private string shippernameField;
		
		private string trackitemnumberField;
		
		private string servicetypeField;
		
		private string ursacodeField;
		
		private string edrsigrecnbrField;
		
		private string edrlinenbrField;
		
		private string releasenameornbrField;
		
		private string shipperreferencenotesField;
		
		private string originlocationcodeField;
		
		private string shipdateField;
		
		private string shipperaccountnumberField;
		
		private string shipperaddressdescField;
		
		private string weightuomField;
		
		private string destcountrycodeField;
		
		private string shipmentweightField;
		
		private string pkgweightField;
		
		private string recipientaccountnumberField;
		
		private string dangerousgoodsflagField;
		
		private string pkgnonrevflagField;
		
		private string svccommitdateField;
		
		private string svccommittimeField;
		
		private string pkglengthField;
		
		private string pkgwidthField;
		
		private string pkgheightField;
		
		private string trackingitemformcdField;
		
		private string cosmosdspchnbrField;
		
		private string destinationcitynameField;
		
		private string destinationstatecodeField;
		
		private string dimvolumeField;
		
		private string masterformcodeField;
		
		private string pickupstoptypeField;
		
		private string docnondocflagField;
		
		private string brokercountrycodeField;
		
		private string serviceareaField;
		
		private string origincountrycodeField;
		
		private string trackingitemuniqueidField;
		
		private string mastertrackingitemuniqueidField;
		
		private string acceptancedatetimeField;
		
		private string deliverydatetimeField;
		
		private string lastknownlocationcdField;
		
		private string packagingtypeField;
		
		private string shipmentdetailcontrollerField;
		
		private string chronosroutingkeyField;
		
		private string ceridField;
		
		private string dmhpkgcreatetmstpField;
		
		private string firstattempttimestampField;
		
		private string suppliesflagField;
		
		private string dimensionuomField;
		
		private string firstpossessionflagField;
		
		private string esegenerationtimestampField;
		
		private string shippernationalacctnumberField;
		
		private string recipientnationalacctnumberField;
		
		private string billtonationalacctnumberField;
		
		private string packagerecordcreateflagField;
		
		private string shipmentpkgnumberField;
		
		private string shipmentpkgcountField;
		
		private string billtoaccountnumberField;
		
		private string originadminloccodeField;
		
		private string destadminloccodeField;
		
		private string brokeridnumberField;
		
		private string brokeraccountnumberField;
		
		private string origincitynameField;
		
		private string baseservicecdField;
		
		private string merchantidField;
		
		private string merchantorderidField;
		
		private string importeraccountnumberField;
		
		private string importercountrycodeField;
		
		private string importeridField;
		
		private string packagepossessionindicatorField;
		
		private string codoriginaltrackitemnumberField;
		
		private string codoriginaltrackitemformcdField;
		
		private string packagestateindicatorField;
		
		private string packagestatecustomsindicatorField;
		
		private string carrieroidField;
		
		private string carriercompanycodeField;
		
		private string packageweightField;
		
		private string dimensionalweightField;
		
		private string svccommittimestampField;
		
		private string cos2approvedcommitflagField;
		
		private string packageweightuomField;
		
		private ShipmentProfileSpecialhandlingcodearray specialhandlingcodearrayField;
		
		private ShipmentProfileShprrefnotesgroup shprrefnotesgroupField;
		
		private string usdomintlintracntrycodeField;
		
		private ShipmentProfileCommitadjustmentgroup commitadjustmentgroupField;
		
		private string dimvolumeuomField;
		
		private string copiedlabelflagField;
		
		private ShipmentProfileReturnreasongroup returnreasongroupField;
		
		private string returntypecdField;
		
		private ShipmentProfileShipmentlabelcontentgroup shipmentlabelcontentgroupField;
		
		[System.Xml.Serialization.XmlElementAttribute("shipment-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipmentweightuom {
			get {
				return this.shipmentweightuomField;
			}
			set {
				this.shipmentweightuomField = value;
				this.RaisePropertyChanged("shipmentweightuom");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("assoc-tracking-number-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfileAssoctrackingnumbermd assoctrackingnumbermd {
			get {
				return this.assoctrackingnumbermdField;
			}
			set {
				this.assoctrackingnumbermdField = value;
				this.RaisePropertyChanged("assoctrackingnumbermd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("lpar-state", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string lparstate {
			get {
				return this.lparstateField;
			}
			set {
				this.lparstateField = value;
				this.RaisePropertyChanged("lparstate");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("commit-status", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string commitstatus {
			get {
				return this.commitstatusField;
			}
			set {
				this.commitstatusField = value;
				this.RaisePropertyChanged("commitstatus");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dim-source", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dimsource {
			get {
				return this.dimsourceField;
			}
			set {
				this.dimsourceField = value;
				this.RaisePropertyChanged("dimsource");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-weight-source", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packageweightsource {
			get {
				return this.packageweightsourceField;
			}
			set {
				this.packageweightsourceField = value;
				this.RaisePropertyChanged("packageweightsource");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipment-status-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Shipmentstatusgrp shipmentstatusgrp {
			get {
				return this.shipmentstatusgrpField;
			}
			set {
				this.shipmentstatusgrpField = value;
				this.RaisePropertyChanged("shipmentstatusgrp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("business-entities-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Businessentitiesgrp businessentitiesgrp {
			get {
				return this.businessentitiesgrpField;
			}
			set {
				this.businessentitiesgrpField = value;
				this.RaisePropertyChanged("businessentitiesgrp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("c2001-icd-version-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string c2001icdversionnbr {
			get {
				return this.c2001icdversionnbrField;
			}
			set {
				this.c2001icdversionnbrField = value;
				this.RaisePropertyChanged("c2001icdversionnbr");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("delivery-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string deliverylocationcode {
			get {
				return this.deliverylocationcodeField;
			}
			set {
				this.deliverylocationcodeField = value;
				this.RaisePropertyChanged("deliverylocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("sep-pkg-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string seppkgtypecd {
			get {
				return this.seppkgtypecdField;
			}
			set {
				this.seppkgtypecdField = value;
				this.RaisePropertyChanged("seppkgtypecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dest-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destlocationcode {
			get {
				return this.destlocationcodeField;
			}
			set {
				this.destlocationcodeField = value;
				this.RaisePropertyChanged("destlocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dest-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destpostalcode {
			get {
				return this.destpostalcodeField;
			}
			set {
				this.destpostalcodeField = value;
				this.RaisePropertyChanged("destpostalcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("lpar-disposition-state-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string lpardispositionstatecd {
			get {
				return this.lpardispositionstatecdField;
			}
			set {
				this.lpardispositionstatecdField = value;
				this.RaisePropertyChanged("lpardispositionstatecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("last-known-track-location-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Lastknowntracklocationgrp lastknowntracklocationgroup {
			get {
				return this.lastknowntracklocationgroupField;
			}
			set {
				this.lastknowntracklocationgroupField = value;
				this.RaisePropertyChanged("lastknowntracklocationgroup");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("last-known-sort-location-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Lastknownsortlocationgrp lastknownsortlocationgroup {
			get {
				return this.lastknownsortlocationgroupField;
			}
			set {
				this.lastknownsortlocationgroupField = value;
				this.RaisePropertyChanged("lastknownsortlocationgroup");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("special-handling-cd-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfileSpecialhandlingcdgrp specialhandlingcdgrp {
			get {
				return this.specialhandlingcdgrpField;
			}
			set {
				this.specialhandlingcdgrpField = value;
				this.RaisePropertyChanged("specialhandlingcdgrp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("master-airbill-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string masterairbillnumber {
			get {
				return this.masterairbillnumberField;
			}
			set {
				this.masterairbillnumberField = value;
				this.RaisePropertyChanged("masterairbillnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pickup-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pickuproutenumber {
			get {
				return this.pickuproutenumberField;
			}
			set {
				this.pickuproutenumberField = value;
				this.RaisePropertyChanged("pickuproutenumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("received-by-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string receivedbyname {
			get {
				return this.receivedbynameField;
			}
			set {
				this.receivedbynameField = value;
				this.RaisePropertyChanged("receivedbyname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("recipient-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string recipientaddressdesc {
			get {
				return this.recipientaddressdescField;
			}
			set {
				this.recipientaddressdescField = value;
				this.RaisePropertyChanged("recipientaddressdesc");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("recipient-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string recipientname {
			get {
				return this.recipientnameField;
			}
			set {
				this.recipientnameField = value;
				this.RaisePropertyChanged("recipientname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipper-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shippername {
			get {
				return this.shippernameField;
			}
			set {
				this.shippernameField = value;
				this.RaisePropertyChanged("shippername");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("track-item-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackitemnumber {
			get {
				return this.trackitemnumberField;
			}
			set {
				this.trackitemnumberField = value;
				this.RaisePropertyChanged("trackitemnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("service-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string servicetype {
			get {
				return this.servicetypeField;
			}
			set {
				this.servicetypeField = value;
				this.RaisePropertyChanged("servicetype");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ursa-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string ursacode {
			get {
				return this.ursacodeField;
			}
			set {
				this.ursacodeField = value;
				this.RaisePropertyChanged("ursacode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("edr-sig-rec-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string edrsigrecnbr {
			get {
				return this.edrsigrecnbrField;
			}
			set {
				this.edrsigrecnbrField = value;
				this.RaisePropertyChanged("edrsigrecnbr");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("edr-line-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string edrlinenbr {
			get {
				return this.edrlinenbrField;
			}
			set {
				this.edrlinenbrField = value;
				this.RaisePropertyChanged("edrlinenbr");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("release-name-or-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string releasenameornbr {
			get {
				return this.releasenameornbrField;
			}
			set {
				this.releasenameornbrField = value;
				this.RaisePropertyChanged("releasenameornbr");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipper-reference-notes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipperreferencenotes {
			get {
				return this.shipperreferencenotesField;
			}
			set {
				this.shipperreferencenotesField = value;
				this.RaisePropertyChanged("shipperreferencenotes");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string originlocationcode {
			get {
				return this.originlocationcodeField;
			}
			set {
				this.originlocationcodeField = value;
				this.RaisePropertyChanged("originlocationcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipdate {
			get {
				return this.shipdateField;
			}
			set {
				this.shipdateField = value;
				this.RaisePropertyChanged("shipdate");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipper-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipperaccountnumber {
			get {
				return this.shipperaccountnumberField;
			}
			set {
				this.shipperaccountnumberField = value;
				this.RaisePropertyChanged("shipperaccountnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipper-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipperaddressdesc {
			get {
				return this.shipperaddressdescField;
			}
			set {
				this.shipperaddressdescField = value;
				this.RaisePropertyChanged("shipperaddressdesc");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string weightuom {
			get {
				return this.weightuomField;
			}
			set {
				this.weightuomField = value;
				this.RaisePropertyChanged("weightuom");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dest-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destcountrycode {
			get {
				return this.destcountrycodeField;
			}
			set {
				this.destcountrycodeField = value;
				this.RaisePropertyChanged("destcountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipmentweight {
			get {
				return this.shipmentweightField;
			}
			set {
				this.shipmentweightField = value;
				this.RaisePropertyChanged("shipmentweight");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pkg-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pkgweight {
			get {
				return this.pkgweightField;
			}
			set {
				this.pkgweightField = value;
				this.RaisePropertyChanged("pkgweight");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("recipient-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string recipientaccountnumber {
			get {
				return this.recipientaccountnumberField;
			}
			set {
				this.recipientaccountnumberField = value;
				this.RaisePropertyChanged("recipientaccountnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dangerous-goods-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dangerousgoodsflag {
			get {
				return this.dangerousgoodsflagField;
			}
			set {
				this.dangerousgoodsflagField = value;
				this.RaisePropertyChanged("dangerousgoodsflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pkg-nonrev-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pkgnonrevflag {
			get {
				return this.pkgnonrevflagField;
			}
			set {
				this.pkgnonrevflagField = value;
				this.RaisePropertyChanged("pkgnonrevflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("svc-commit-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string svccommitdate {
			get {
				return this.svccommitdateField;
			}
			set {
				this.svccommitdateField = value;
				this.RaisePropertyChanged("svccommitdate");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("svc-commit-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string svccommittime {
			get {
				return this.svccommittimeField;
			}
			set {
				this.svccommittimeField = value;
				this.RaisePropertyChanged("svccommittime");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pkg-length", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pkglength {
			get {
				return this.pkglengthField;
			}
			set {
				this.pkglengthField = value;
				this.RaisePropertyChanged("pkglength");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pkg-width", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pkgwidth {
			get {
				return this.pkgwidthField;
			}
			set {
				this.pkgwidthField = value;
				this.RaisePropertyChanged("pkgwidth");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pkg-height", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pkgheight {
			get {
				return this.pkgheightField;
			}
			set {
				this.pkgheightField = value;
				this.RaisePropertyChanged("pkgheight");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("tracking-item-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackingitemformcd {
			get {
				return this.trackingitemformcdField;
			}
			set {
				this.trackingitemformcdField = value;
				this.RaisePropertyChanged("trackingitemformcd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("cosmos-dspch-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string cosmosdspchnbr {
			get {
				return this.cosmosdspchnbrField;
			}
			set {
				this.cosmosdspchnbrField = value;
				this.RaisePropertyChanged("cosmosdspchnbr");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("destination-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destinationcityname {
			get {
				return this.destinationcitynameField;
			}
			set {
				this.destinationcitynameField = value;
				this.RaisePropertyChanged("destinationcityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("destination-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destinationstatecode {
			get {
				return this.destinationstatecodeField;
			}
			set {
				this.destinationstatecodeField = value;
				this.RaisePropertyChanged("destinationstatecode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dim-volume", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dimvolume {
			get {
				return this.dimvolumeField;
			}
			set {
				this.dimvolumeField = value;
				this.RaisePropertyChanged("dimvolume");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("master-form-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string masterformcode {
			get {
				return this.masterformcodeField;
			}
			set {
				this.masterformcodeField = value;
				this.RaisePropertyChanged("masterformcode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pickup-stop-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pickupstoptype {
			get {
				return this.pickupstoptypeField;
			}
			set {
				this.pickupstoptypeField = value;
				this.RaisePropertyChanged("pickupstoptype");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("doc-nondoc-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string docnondocflag {
			get {
				return this.docnondocflagField;
			}
			set {
				this.docnondocflagField = value;
				this.RaisePropertyChanged("docnondocflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokercountrycode {
			get {
				return this.brokercountrycodeField;
			}
			set {
				this.brokercountrycodeField = value;
				this.RaisePropertyChanged("brokercountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("service-area", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string servicearea {
			get {
				return this.serviceareaField;
			}
			set {
				this.serviceareaField = value;
				this.RaisePropertyChanged("servicearea");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string origincountrycode {
			get {
				return this.origincountrycodeField;
			}
			set {
				this.origincountrycodeField = value;
				this.RaisePropertyChanged("origincountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("tracking-item-unique-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackingitemuniqueid {
			get {
				return this.trackingitemuniqueidField;
			}
			set {
				this.trackingitemuniqueidField = value;
				this.RaisePropertyChanged("trackingitemuniqueid");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("master-tracking-item-unique-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string mastertrackingitemuniqueid {
			get {
				return this.mastertrackingitemuniqueidField;
			}
			set {
				this.mastertrackingitemuniqueidField = value;
				this.RaisePropertyChanged("mastertrackingitemuniqueid");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("acceptance-date-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string acceptancedatetime {
			get {
				return this.acceptancedatetimeField;
			}
			set {
				this.acceptancedatetimeField = value;
				this.RaisePropertyChanged("acceptancedatetime");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("delivery-date-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string deliverydatetime {
			get {
				return this.deliverydatetimeField;
			}
			set {
				this.deliverydatetimeField = value;
				this.RaisePropertyChanged("deliverydatetime");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("last-known-location-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string lastknownlocationcd {
			get {
				return this.lastknownlocationcdField;
			}
			set {
				this.lastknownlocationcdField = value;
				this.RaisePropertyChanged("lastknownlocationcd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("packaging-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagingtype {
			get {
				return this.packagingtypeField;
			}
			set {
				this.packagingtypeField = value;
				this.RaisePropertyChanged("packagingtype");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipment-detail-controller", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipmentdetailcontroller {
			get {
				return this.shipmentdetailcontrollerField;
			}
			set {
				this.shipmentdetailcontrollerField = value;
				this.RaisePropertyChanged("shipmentdetailcontroller");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("chronos-routing-key", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string chronosroutingkey {
			get {
				return this.chronosroutingkeyField;
			}
			set {
				this.chronosroutingkeyField = value;
				this.RaisePropertyChanged("chronosroutingkey");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("cer-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string cerid {
			get {
				return this.ceridField;
			}
			set {
				this.ceridField = value;
				this.RaisePropertyChanged("cerid");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dmh-pkg-create-tmstp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dmhpkgcreatetmstp {
			get {
				return this.dmhpkgcreatetmstpField;
			}
			set {
				this.dmhpkgcreatetmstpField = value;
				this.RaisePropertyChanged("dmhpkgcreatetmstp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("first-attempt-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string firstattempttimestamp {
			get {
				return this.firstattempttimestampField;
			}
			set {
				this.firstattempttimestampField = value;
				this.RaisePropertyChanged("firstattempttimestamp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("supplies-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string suppliesflag {
			get {
				return this.suppliesflagField;
			}
			set {
				this.suppliesflagField = value;
				this.RaisePropertyChanged("suppliesflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dimension-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dimensionuom {
			get {
				return this.dimensionuomField;
			}
			set {
				this.dimensionuomField = value;
				this.RaisePropertyChanged("dimensionuom");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("first-possession-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string firstpossessionflag {
			get {
				return this.firstpossessionflagField;
			}
			set {
				this.firstpossessionflagField = value;
				this.RaisePropertyChanged("firstpossessionflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ese-generation-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string esegenerationtimestamp {
			get {
				return this.esegenerationtimestampField;
			}
			set {
				this.esegenerationtimestampField = value;
				this.RaisePropertyChanged("esegenerationtimestamp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipper-national-acct-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shippernationalacctnumber {
			get {
				return this.shippernationalacctnumberField;
			}
			set {
				this.shippernationalacctnumberField = value;
				this.RaisePropertyChanged("shippernationalacctnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("recipient-national-acct-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string recipientnationalacctnumber {
			get {
				return this.recipientnationalacctnumberField;
			}
			set {
				this.recipientnationalacctnumberField = value;
				this.RaisePropertyChanged("recipientnationalacctnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("bill-to-national-acct-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string billtonationalacctnumber {
			get {
				return this.billtonationalacctnumberField;
			}
			set {
				this.billtonationalacctnumberField = value;
				this.RaisePropertyChanged("billtonationalacctnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-record-create-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagerecordcreateflag {
			get {
				return this.packagerecordcreateflagField;
			}
			set {
				this.packagerecordcreateflagField = value;
				this.RaisePropertyChanged("packagerecordcreateflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipment-pkg-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipmentpkgnumber {
			get {
				return this.shipmentpkgnumberField;
			}
			set {
				this.shipmentpkgnumberField = value;
				this.RaisePropertyChanged("shipmentpkgnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipment-pkg-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string shipmentpkgcount {
			get {
				return this.shipmentpkgcountField;
			}
			set {
				this.shipmentpkgcountField = value;
				this.RaisePropertyChanged("shipmentpkgcount");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("bill-to-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string billtoaccountnumber {
			get {
				return this.billtoaccountnumberField;
			}
			set {
				this.billtoaccountnumberField = value;
				this.RaisePropertyChanged("billtoaccountnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-admin-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string originadminloccode {
			get {
				return this.originadminloccodeField;
			}
			set {
				this.originadminloccodeField = value;
				this.RaisePropertyChanged("originadminloccode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dest-admin-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destadminloccode {
			get {
				return this.destadminloccodeField;
			}
			set {
				this.destadminloccodeField = value;
				this.RaisePropertyChanged("destadminloccode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-id-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokeridnumber {
			get {
				return this.brokeridnumberField;
			}
			set {
				this.brokeridnumberField = value;
				this.RaisePropertyChanged("brokeridnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("broker-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokeraccountnumber {
			get {
				return this.brokeraccountnumberField;
			}
			set {
				this.brokeraccountnumberField = value;
				this.RaisePropertyChanged("brokeraccountnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("origin-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string origincityname {
			get {
				return this.origincitynameField;
			}
			set {
				this.origincitynameField = value;
				this.RaisePropertyChanged("origincityname");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("base-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string baseservicecd {
			get {
				return this.baseservicecdField;
			}
			set {
				this.baseservicecdField = value;
				this.RaisePropertyChanged("baseservicecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("merchant-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string merchantid {
			get {
				return this.merchantidField;
			}
			set {
				this.merchantidField = value;
				this.RaisePropertyChanged("merchantid");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("merchant-order-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string merchantorderid {
			get {
				return this.merchantorderidField;
			}
			set {
				this.merchantorderidField = value;
				this.RaisePropertyChanged("merchantorderid");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("importer-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string importeraccountnumber {
			get {
				return this.importeraccountnumberField;
			}
			set {
				this.importeraccountnumberField = value;
				this.RaisePropertyChanged("importeraccountnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("importer-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string importercountrycode {
			get {
				return this.importercountrycodeField;
			}
			set {
				this.importercountrycodeField = value;
				this.RaisePropertyChanged("importercountrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("importer-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string importerid {
			get {
				return this.importeridField;
			}
			set {
				this.importeridField = value;
				this.RaisePropertyChanged("importerid");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-possession-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagepossessionindicator {
			get {
				return this.packagepossessionindicatorField;
			}
			set {
				this.packagepossessionindicatorField = value;
				this.RaisePropertyChanged("packagepossessionindicator");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("cod-original-track-item-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string codoriginaltrackitemnumber {
			get {
				return this.codoriginaltrackitemnumberField;
			}
			set {
				this.codoriginaltrackitemnumberField = value;
				this.RaisePropertyChanged("codoriginaltrackitemnumber");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("cod-original-track-item-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string codoriginaltrackitemformcd {
			get {
				return this.codoriginaltrackitemformcdField;
			}
			set {
				this.codoriginaltrackitemformcdField = value;
				this.RaisePropertyChanged("codoriginaltrackitemformcd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-state-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagestateindicator {
			get {
				return this.packagestateindicatorField;
			}
			set {
				this.packagestateindicatorField = value;
				this.RaisePropertyChanged("packagestateindicator");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-state-customs-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagestatecustomsindicator {
			get {
				return this.packagestatecustomsindicatorField;
			}
			set {
				this.packagestatecustomsindicatorField = value;
				this.RaisePropertyChanged("packagestatecustomsindicator");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("carrier-oid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string carrieroid {
			get {
				return this.carrieroidField;
			}
			set {
				this.carrieroidField = value;
				this.RaisePropertyChanged("carrieroid");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("carrier-company-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string carriercompanycode {
			get {
				return this.carriercompanycodeField;
			}
			set {
				this.carriercompanycodeField = value;
				this.RaisePropertyChanged("carriercompanycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packageweight {
			get {
				return this.packageweightField;
			}
			set {
				this.packageweightField = value;
				this.RaisePropertyChanged("packageweight");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dimensional-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dimensionalweight {
			get {
				return this.dimensionalweightField;
			}
			set {
				this.dimensionalweightField = value;
				this.RaisePropertyChanged("dimensionalweight");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("svc-commit-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string svccommittimestamp {
			get {
				return this.svccommittimestampField;
			}
			set {
				this.svccommittimestampField = value;
				this.RaisePropertyChanged("svccommittimestamp");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("cos2-approved-commit-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string cos2approvedcommitflag {
			get {
				return this.cos2approvedcommitflagField;
			}
			set {
				this.cos2approvedcommitflagField = value;
				this.RaisePropertyChanged("cos2approvedcommitflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("package-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packageweightuom {
			get {
				return this.packageweightuomField;
			}
			set {
				this.packageweightuomField = value;
				this.RaisePropertyChanged("packageweightuom");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfileSpecialhandlingcodearray specialhandlingcodearray {
			get {
				return this.specialhandlingcodearrayField;
			}
			set {
				this.specialhandlingcodearrayField = value;
				this.RaisePropertyChanged("specialhandlingcodearray");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shpr-ref-notes-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfileShprrefnotesgroup shprrefnotesgroup {
			get {
				return this.shprrefnotesgroupField;
			}
			set {
				this.shprrefnotesgroupField = value;
				this.RaisePropertyChanged("shprrefnotesgroup");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("usdom-intl-intracntry-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string usdomintlintracntrycode {
			get {
				return this.usdomintlintracntrycodeField;
			}
			set {
				this.usdomintlintracntrycodeField = value;
				this.RaisePropertyChanged("usdomintlintracntrycode");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("commit-adjustment-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfileCommitadjustmentgroup commitadjustmentgroup {
			get {
				return this.commitadjustmentgroupField;
			}
			set {
				this.commitadjustmentgroupField = value;
				this.RaisePropertyChanged("commitadjustmentgroup");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("dim-volume-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dimvolumeuom {
			get {
				return this.dimvolumeuomField;
			}
			set {
				this.dimvolumeuomField = value;
				this.RaisePropertyChanged("dimvolumeuom");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("copied-label-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string copiedlabelflag {
			get {
				return this.copiedlabelflagField;
			}
			set {
				this.copiedlabelflagField = value;
				this.RaisePropertyChanged("copiedlabelflag");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("return-reason-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfileReturnreasongroup returnreasongroup {
			get {
				return this.returnreasongroupField;
			}
			set {
				this.returnreasongroupField = value;
				this.RaisePropertyChanged("returnreasongroup");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("return-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string returntypecd {
			get {
				return this.returntypecdField;
			}
			set {
				this.returntypecdField = value;
				this.RaisePropertyChanged("returntypecd");
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("shipment-label-content-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfileShipmentlabelcontentgroup shipmentlabelcontentgroup {
			get {
				return this.shipmentlabelcontentgroupField;
			}
			set {
				this.shipmentlabelcontentgroupField = value;
				this.RaisePropertyChanged("shipmentlabelcontentgroup");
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
