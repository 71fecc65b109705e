/*
 * Defines MasterList, a data holder whose public properties each map one XML child element for
 * XmlSerializer and report each assignment through INotifyPropertyChanged. Data comes in through
 * property setters, which store the value in a backing field and then call RaisePropertyChanged
 * with the property name. It goes out through getters, which hand the stored value back with no
 * conversion. Listeners see one notification per assignment, in the order the caller makes them.
 * Two members, packagerouteenhancement and shipmentprofile, hold nested objects; the rest hold
 * text that serialization writes as it stands. No member depends on another, so no call order is
 * required.
 */
namespace PriraVik.Becaon.WebServices.UploadScan {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {
		
		/// <summary>
		/// Every property below follows one pattern. A private backing field has no initializer,
		/// and the getter returns it untouched. The setter stores the value and then calls
		/// RaisePropertyChanged with the property's own name. A new instance therefore starts with
		/// null in every field.
		/// </summary>
		/// <summary>
		/// All scalar members are strings, including those named as dates, times, quantities and
		/// flags. Nothing in this class parses, trims, pads or checks them, so the exact text
		/// assigned is what is held and later serialized. Each carries an XmlElement attribute
		/// without IsNullable, so XmlSerializer leaves a null member out of the output. An empty
		/// string still writes an empty element, which means "unset" and "blank" differ on the
		/// wire.
		/// </summary>
		/// <summary>
		/// postdate and posttime are two independent strings. Nothing here keeps them consistent,
		/// and setting one never touches the other.
		/// </summary>
		/// <summary>
		/// codqty is text, not a number. "3", "03" and " 3" are three distinct values here, and
		/// each is serialized exactly as given.
		/// </summary>
		/// <summary>
		/// actualdepdt and actualdeptm, like flightdate, are separate strings with no combined
		/// form. A caller updating a departure must assign each one it wants changed.
		/// </summary>
		/// <summary>
		/// customsvalue is stored as text with no culture or number formatting applied. "12.50" and
		/// "12,50" both pass through unchanged, and whichever form the caller produces is what goes
		/// out. The currency sits separately in customscurrencycode, and the two are not tied
		/// together here.
		/// </summary>
		/// <summary>
		/// The missort fields form a group, but each has its own setter and raises its own event.
		/// Filling all seven produces seven separate notifications, and a listener may observe the
		/// group half-updated between them.
		/// </summary>
		/// <summary>
		/// validduplicateflag, like the other flag members, is a string rather than a bool. Any
		/// text is accepted, and null and an empty string are both possible and distinct.
		/// </summary>
		/// <summary>
		/// packagerouteenhancement and shipmentprofile hold nested objects rather than strings.
		/// They are serialized as child elements carrying their own content.
		/// </summary>
		/// <summary>
		/// trackingitemuniqueid and mastertrackingitemuniqueid are independent members, and
		/// assigning one leaves the other as it was. Nothing in this class checks their format, or
		/// whether two records carry the same id.
		/// </summary>
		/// <summary>
		/// The shared location codes, like the pof previous and next scan codes, are plain strings
		/// with no ordering or relation enforced between them. A previous code equal to the next
		/// one is accepted as is.
		/// </summary>
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("scanning-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string scanninglocid {
			// The getter has no side effects and raises nothing, so reading a property, including
			// while XmlSerializer walks the object to write it, never triggers a change
			// notification.
			get {
				// When a document is read and has no scanning-loc-id element, this stays null,
				// because XmlSerializer only calls a setter for an element it actually finds.
				return this.scanninglocidField;
			}
			// The setter has no equality test, so assigning the value already held, for example
			// "A1" over "A1", still stores it and still raises a notification.
			set {
				// The field is written before the notification, so a handler that reads
				// scanninglocid back inside its callback sees the new value, not the old one.
				this.scanninglocidField = value;
				// This literal must match the property name exactly. Renaming the property without
				// changing it sends listeners the old name, while the XML element name
				// scanning-loc-id stays as declared either way.
				this.RaisePropertyChanged("scanninglocid");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("dcap-requesting-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dcaprequestinglocid {
			// On reading, XmlSerializer matches the element name dcap-requesting-loc-id rather
			// than the property name, and the match is case-sensitive, so an element spelled
			// DCAP-REQUESTING-LOC-ID is ignored as unknown.
			get {
				return this.dcaprequestinglocidField;
			}
			set {
				// Null is accepted and stored like any other value, and the event is still raised,
				// so a listener is told when a member is cleared.
				this.dcaprequestinglocidField = value;
				this.RaisePropertyChanged("dcaprequestinglocid");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("post-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string postdate {
			get {
				return this.postdateField;
			}
			// Any text is stored here, including a date in a layout the receiver cannot read; the
			// setter rejects nothing, so format errors surface only downstream.
			set {
				this.postdateField = value;
				this.RaisePropertyChanged("postdate");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("post-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string posttime {
			// Form Unqualified makes the serializer write post-time without a namespace, so the
			// element sits in no namespace even when the parent element is in one.
			get {
				return this.posttimeField;
			}
			set {
				this.posttimeField = value;
				this.RaisePropertyChanged("posttime");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("prior-day-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string priordayflag {
			get {
				return this.priordayflagField;
			}
			// priordayflag is not derived from postdate or posttime, and changing those leaves
			// this flag as it was; a caller must keep them consistent itself.
			set {
				this.priordayflagField = value;
				this.RaisePropertyChanged("priordayflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("time-zone-change-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string timezonechangecode {
			get {
				return this.timezonechangecodeField;
			}
			// timezonechangecode is stored as text and is not applied to any date or time member,
			// so no value in this class is shifted when it changes.
			set {
				this.timezonechangecodeField = value;
				this.RaisePropertyChanged("timezonechangecode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("batch-img-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string batchimgloccode {
			get {
				return this.batchimgloccodeField;
			}
			// Each setter raises exactly one notification for its own name; no setter raises for
			// another member, so a listener never hears batchimgloccode change because of some
			// other assignment.
			set {
				this.batchimgloccodeField = value;
				this.RaisePropertyChanged("batchimgloccode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("cod-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string codqty {
			get {
				return this.codqtyField;
			}
			set {
				this.codqtyField = value;
				this.RaisePropertyChanged("codqty");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("arrival-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string arrivaltime {
			get {
				return this.arrivaltimeField;
			}
			// arrivaltime is not checked against flightdate, actualdepdt or actualdeptm, so an
			// arrival earlier than the departure is stored and serialized unchanged.
			set {
				this.arrivaltimeField = value;
				this.RaisePropertyChanged("arrivaltime");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("cod-return-ab-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string codreturnabformcd {
			get {
				return this.codreturnabformcdField;
			}
			// A code such as "07" keeps its leading zero because it is text; switching this member
			// to a numeric type would turn it into 7 both in memory and on the wire.
			set {
				this.codreturnabformcdField = value;
				this.RaisePropertyChanged("codreturnabformcd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("oda-agent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string odaagent {
			get {
				return this.odaagentField;
			}
			// Nothing here locks, so if two threads assign odaagent at once the last write wins
			// while both still raise notifications, and a handler may read either value.
			set {
				this.odaagentField = value;
				this.RaisePropertyChanged("odaagent");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("operational-scan-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string operationalscanflag {
			get {
				return this.operationalscanflagField;
			}
			set {
				// No normalization takes place, so "Y" and "y" are different values for
				// operationalscanflag, and a reader must compare against the exact text that was
				// written.
				this.operationalscanflagField = value;
				this.RaisePropertyChanged("operationalscanflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("package-release-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagereleaseflag {
			get {
				return this.packagereleaseflagField;
			}
			set {
				// packagereleaseflag is independent of operationalscanflag; setting one raises
				// only its own notification and leaves the other's value untouched.
				this.packagereleaseflagField = value;
				this.RaisePropertyChanged("packagereleaseflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("vans-scanning-emp-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string vansscanningempnbr {
			get {
				return this.vansscanningempnbrField;
			}
			set {
				// An employee number such as "004512" stays six characters long here and is
				// serialized with its leading zeros, because nothing converts it to a number.
				this.vansscanningempnbrField = value;
				this.RaisePropertyChanged("vansscanningempnbr");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("track-begin-function-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackbeginfunctiondate {
			get {
				return this.trackbeginfunctiondateField;
			}
			set {
				// trackbeginfunctiondate is never compared with trackendfunctiondate, so a begin
				// date later than the end date is accepted and sent as is.
				this.trackbeginfunctiondateField = value;
				this.RaisePropertyChanged("trackbeginfunctiondate");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("track-end-function-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string trackendfunctiondate {
			get {
				return this.trackendfunctiondateField;
			}
			set {
				// Setting the end date raises only "trackendfunctiondate"; a listener that needs
				// the pair consistent has to wait until both members have been assigned.
				this.trackendfunctiondateField = value;
				this.RaisePropertyChanged("trackendfunctiondate");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("vendor-airbill", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string vendorairbill {
			get {
				return this.vendorairbillField;
			}
			set {
				// vendorairbill and vendorcode are set separately, and nothing checks that an
				// airbill is paired with a vendor code, so either can be present without the
				// other.
				this.vendorairbillField = value;
				this.RaisePropertyChanged("vendorairbill");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("vendor-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string vendorcode {
			get {
				return this.vendorcodeField;
			}
			set {
				this.vendorcodeField = value;
				this.RaisePropertyChanged("vendorcode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("dest-application-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destapplicationid {
			get {
				return this.destapplicationidField;
			}
			set {
				// destapplicationid is plain text with no lookup or check against any list of
				// values, so a misspelled id is stored and serialized without complaint.
				this.destapplicationidField = value;
				this.RaisePropertyChanged("destapplicationid");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("flight-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string flightdate {
			get {
				return this.flightdateField;
			}
			set {
				// Reassigning flightdate to the same text still raises "flightdate", so listeners
				// that trigger work on each notification run again even though nothing changed.
				this.flightdateField = value;
				this.RaisePropertyChanged("flightdate");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("flight-origin", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string flightorigin {
			get {
				return this.flightoriginField;
			}
			set {
				// flightorigin and flightdest are not compared, so an origin equal to the
				// destination is accepted, and setting one never fills in the other.
				this.flightoriginField = value;
				this.RaisePropertyChanged("flightorigin");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("flight-dest", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string flightdest {
			get {
				return this.flightdestField;
			}
			set {
				this.flightdestField = value;
				this.RaisePropertyChanged("flightdest");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("actual-dep-dt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string actualdepdt {
			get {
				return this.actualdepdtField;
			}
			set {
				// Storing null in actualdepdt while actualdeptm keeps a value is allowed;
				// serialization then writes only actual-dep-tm and omits actual-dep-dt.
				this.actualdepdtField = value;
				this.RaisePropertyChanged("actualdepdt");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("actual-dep-tm", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string actualdeptm {
			get {
				return this.actualdeptmField;
			}
			set {
				this.actualdeptmField = value;
				this.RaisePropertyChanged("actualdeptm");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("customer-invoice-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string customerinvoicenumber {
			get {
				return this.customerinvoicenumberField;
			}
			set {
				// customerinvoicenumber keeps the caller's exact text, including any spaces or
				// dashes, since nothing in the setter trims or reformats it.
				this.customerinvoicenumberField = value;
				this.RaisePropertyChanged("customerinvoicenumber");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("old-type-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string oldtypeservicecd {
			get {
				return this.oldtypeservicecdField;
			}
			set {
				// oldtypeservicecd is not derived from numericservicecd or the other way round, so
				// changing one leaves the other stale until the caller assigns it too.
				this.oldtypeservicecdField = value;
				this.RaisePropertyChanged("oldtypeservicecd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("extra-labor-hours", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string extralaborhours {
			get {
				return this.extralaborhoursField;
			}
			set {
				// Fractional hours keep the caller's text and separator; "0.25" is written as
				// "0.25", and no rounding or conversion happens in this class.
				this.extralaborhoursField = value;
				this.RaisePropertyChanged("extralaborhours");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ftbd-cfs-zip-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string ftbdcfszipcode {
			get {
				return this.ftbdcfszipcodeField;
			}
			set {
				// A postal code such as "02134" keeps all five characters because it is held as
				// text; a numeric type would drop the leading zero.
				this.ftbdcfszipcodeField = value;
				this.RaisePropertyChanged("ftbdcfszipcode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("dest-postal-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destpostaltypecode {
			get {
				return this.destpostaltypecodeField;
			}
			set {
				// destpostaltypecode is stored independently of ftbdcfszipcode and the origin and
				// broker postal codes; no member here checks one against another.
				this.destpostaltypecodeField = value;
				this.RaisePropertyChanged("destpostaltypecode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("dest-daylight-savings-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destdaylightsavingsflag {
			get {
				return this.destdaylightsavingsflagField;
			}
			set {
				// destdaylightsavingsflag and desttimezone are only carried as text; no time
				// member in this class is adjusted by either of them.
				this.destdaylightsavingsflagField = value;
				this.RaisePropertyChanged("destdaylightsavingsflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("dest-time-zone", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string desttimezone {
			get {
				return this.desttimezoneField;
			}
			set {
				this.desttimezoneField = value;
				this.RaisePropertyChanged("desttimezone");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string commodity {
			// commodity's attribute gives no element name, so XmlSerializer uses the property name
			// itself and the element is written as commodity; renaming this property changes the
			// wire format.
			get {
				return this.commodityField;
			}
			set {
				this.commodityField = value;
				this.RaisePropertyChanged("commodity");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("doc-nondoc-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string docnondocflag {
			get {
				return this.docnondocflagField;
			}
			set {
				// docnondocflag accepts any text, so a caller can store a value that no reader
				// recognizes, and it is serialized as given.
				this.docnondocflagField = value;
				this.RaisePropertyChanged("docnondocflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("broker-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokerpostalcode {
			get {
				return this.brokerpostalcodeField;
			}
			set {
				// brokerpostalcode is not checked against brokercountrycode, so a postal code in
				// one country's format can sit beside another country's code.
				this.brokerpostalcodeField = value;
				this.RaisePropertyChanged("brokerpostalcode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("broker-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokercityname {
			get {
				return this.brokercitynameField;
			}
			set {
				// brokercityname is free text; characters such as & or < are escaped by the XML
				// writer on output and restored on reading, so the property holds the plain text.
				this.brokercitynameField = value;
				this.RaisePropertyChanged("brokercityname");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("broker-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokerstatecode {
			get {
				return this.brokerstatecodeField;
			}
			set {
				// The broker address members each raise their own notification, so filling all
				// five broker fields yields five separate events in the order they are assigned.
				this.brokerstatecodeField = value;
				this.RaisePropertyChanged("brokerstatecode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("broker-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brokerlocationcode {
			get {
				return this.brokerlocationcodeField;
			}
			set {
				this.brokerlocationcodeField = value;
				this.RaisePropertyChanged("brokerlocationcode");
			}
		}
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("service-area", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string servicearea {
			get {
				return this.serviceareaField;
			}
			set {
				// servicearea is independent of every location code member; none of them is
				// derived from or checked against it.
				this.serviceareaField = value;
				this.RaisePropertyChanged("servicearea");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("numeric-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string numericservicecd {
			get {
				return this.numericservicecdField;
			}
			set {
				this.numericservicecdField = value;
				this.RaisePropertyChanged("numericservicecd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("origin-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string originpostalcode {
			get {
				return this.originpostalcodeField;
			}
			set {
				// originpostalcode and origincountrycode are set separately, and clearing one with
				// null leaves the other set, so the output can carry only half of the pair.
				this.originpostalcodeField = value;
				this.RaisePropertyChanged("originpostalcode");
			}
		}
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("drop-off-loc-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dropofflocflag {
			get {
				return this.dropofflocflagField;
			}
			set {
				// dropofflocflag is a string like the other flags, so null, "" and "N" are three
				// different states, and only null drops the element from the output.
				this.dropofflocflagField = value;
				this.RaisePropertyChanged("dropofflocflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("customs-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string customscurrencycode {
			get {
				return this.customscurrencycodeField;
			}
			set {
				// customscurrencycode is stored without checking its length or case, so "usd" and
				// "USD" are kept and written as different values.
				this.customscurrencycodeField = value;
				this.RaisePropertyChanged("customscurrencycode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("customs-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string customsvalue {
			get {
				return this.customsvalueField;
			}
			set {
				this.customsvalueField = value;
				this.RaisePropertyChanged("customsvalue");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("post-program", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string postprogram {
			get {
				return this.postprogramField;
			}
			set {
				// postprogram is plain text with no fixed set of allowed values enforced here.
				this.postprogramField = value;
				this.RaisePropertyChanged("postprogram");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("segment-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string segmentsourcecd {
			get {
				return this.segmentsourcecdField;
			}
			set {
				// segmentsourcecd is not tied to any other member; changing it raises only its own
				// notification.
				this.segmentsourcecdField = value;
				this.RaisePropertyChanged("segmentsourcecd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-employee-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortemployeenbr {
			get {
				return this.missortemployeenbrField;
			}
			set {
				// A missort employee number keeps its leading zeros, like vansscanningempnbr,
				// because it is text, and the two numbers are not compared.
				this.missortemployeenbrField = value;
				this.RaisePropertyChanged("missortemployeenbr");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-scan-dt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortscandt {
			get {
				return this.missortscandtField;
			}
			set {
				// missortscandt is a single string rather than separate date and time members, so
				// whatever date or time layout the caller chooses is stored as one value.
				this.missortscandtField = value;
				this.RaisePropertyChanged("missortscandt");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-scan-loc-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortscanloccd {
			get {
				return this.missortscanloccdField;
			}
			set {
				this.missortscanloccdField = value;
				this.RaisePropertyChanged("missortscanloccd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-cause-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortcausecd {
			get {
				return this.missortcausecdField;
			}
			set {
				// missortcausecd and missortinvalidcd can both be set at once; nothing here makes
				// them mutually exclusive.
				this.missortcausecdField = value;
				this.RaisePropertyChanged("missortcausecd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-invalid-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortinvalidcd {
			get {
				return this.missortinvalidcdField;
			}
			set {
				this.missortinvalidcdField = value;
				this.RaisePropertyChanged("missortinvalidcd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-org-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortorgcd {
			get {
				return this.missortorgcdField;
			}
			set {
				this.missortorgcdField = value;
				this.RaisePropertyChanged("missortorgcd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-location-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortlocationcd {
			get {
				return this.missortlocationcdField;
			}
			set {
				this.missortlocationcdField = value;
				this.RaisePropertyChanged("missortlocationcd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("missort-asgn-rule-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string missortasgnrulenbr {
			get {
				return this.missortasgnrulenbrField;
			}
			set {
				// missortasgnrulenbr is text, so "12" and "012" are different values here and are
				// serialized differently.
				this.missortasgnrulenbrField = value;
				this.RaisePropertyChanged("missortasgnrulenbr");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("tde-reason-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string tdereasoncd {
			get {
				return this.tdereasoncdField;
			}
			set {
				// tdereasoncd is independent of tdepkgdelaytmqty; a reason can be present with no
				// delay quantity, or the other way round.
				this.tdereasoncdField = value;
				this.RaisePropertyChanged("tdereasoncd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("tde-pkg-delay-tm-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string tdepkgdelaytmqty {
			get {
				return this.tdepkgdelaytmqtyField;
			}
			set {
				// The delay quantity carries no unit in this class; the text is stored and sent
				// exactly as assigned, for example "90" stays "90".
				this.tdepkgdelaytmqtyField = value;
				this.RaisePropertyChanged("tdepkgdelaytmqty");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("display-data-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string displaydataflag {
			get {
				return this.displaydataflagField;
			}
			set {
				// displaydataflag accepts any text and has no default, so it stays null, and is
				// left out of the output, until something assigns it.
				this.displaydataflagField = value;
				this.RaisePropertyChanged("displaydataflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("mstr-destination-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string mstrdestinationlocationcode {
			get {
				return this.mstrdestinationlocationcodeField;
			}
			set {
				// mstrdestinationlocationcode is not compared with lastknownlocationcd or the
				// shared location codes, and setting it changes none of them.
				this.mstrdestinationlocationcodeField = value;
				this.RaisePropertyChanged("mstrdestinationlocationcode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("harmonized-cd-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string harmonizedcddesc {
			get {
				return this.harmonizedcddescField;
			}
			set {
				// harmonizedcddesc is free text; the XML writer escapes markup characters on
				// output, so a description containing & or < round-trips unchanged.
				this.harmonizedcddescField = value;
				this.RaisePropertyChanged("harmonizedcddesc");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("third-party-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string thirdpartyaccountnumber {
			get {
				return this.thirdpartyaccountnumberField;
			}
			set {
				// thirdpartyaccountnumber keeps the caller's exact characters, including leading
				// zeros, and nothing checks its length.
				this.thirdpartyaccountnumberField = value;
				this.RaisePropertyChanged("thirdpartyaccountnumber");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("fo-delivery-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string fodeliveryaddress {
			get {
				return this.fodeliveryaddressField;
			}
			set {
				// A multi-line address written with "\r\n" comes back with "\n" after a round
				// trip, because XML parsers normalize line endings on reading.
				this.fodeliveryaddressField = value;
				this.RaisePropertyChanged("fodeliveryaddress");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("processing-state", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string processingstate {
			get {
				return this.processingstateField;
			}
			set {
				// processingstate is plain text; this class sets no initial state and makes no
				// transitions between values.
				this.processingstateField = value;
				this.RaisePropertyChanged("processingstate");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("flexmess-block", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string flexmessblock {
			get {
				return this.flexmessblockField;
			}
			set {
				// flexmessblock must not contain characters XML 1.0 forbids, such as U+0001; with
				// the default writer settings, serializing such text throws instead of writing the
				// element.
				this.flexmessblockField = value;
				this.RaisePropertyChanged("flexmessblock");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("admin-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string adminloccode {
			get {
				return this.adminloccodeField;
			}
			set {
				// adminloccode is independent of scanninglocid and every other location member; no
				// value here is copied from another.
				this.adminloccodeField = value;
				this.RaisePropertyChanged("adminloccode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("comment-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string commentcode {
			get {
				return this.commentcodeField;
			}
			set {
				// commentcode is stored as given, and reassigning it to the same code still raises
				// a notification.
				this.commentcodeField = value;
				this.RaisePropertyChanged("commentcode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("astra-label-data", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string astralabeldata {
			get {
				return this.astralabeldataField;
			}
			set {
				// astralabeldata is treated as ordinary element text, so any markup characters
				// inside it are escaped on output rather than written as nested XML.
				this.astralabeldataField = value;
				this.RaisePropertyChanged("astralabeldata");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("valid-duplicate-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string validduplicateflag {
			get {
				return this.validduplicateflagField;
			}
			set {
				this.validduplicateflagField = value;
				this.RaisePropertyChanged("validduplicateflag");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("reject-queue-error-reason", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string rejectqueueerrorreason {
			get {
				return this.rejectqueueerrorreasonField;
			}
			set {
				// rejectqueueerrorreason is free text, and setting it does not change
				// processingstate or any other member.
				this.rejectqueueerrorreasonField = value;
				this.RaisePropertyChanged("rejectqueueerrorreason");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("batch-form-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string batchformcode {
			get {
				return this.batchformcodeField;
			}
			set {
				// batchformcode is not related to batchimgloccode here; each keeps its own value
				// and raises its own event.
				this.batchformcodeField = value;
				this.RaisePropertyChanged("batchformcode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("package-route-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public RoutingEnhancement packagerouteenhancement {
			get {
				return this.packagerouteenhancementField;
			}
			set {
				// Only the reference is stored, so later changes made inside the
				// RoutingEnhancement object do not pass through this setter and raise no
				// "packagerouteenhancement" notification here.
				this.packagerouteenhancementField = value;
				this.RaisePropertyChanged("packagerouteenhancement");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("shipment-profile", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ShipmentProfile shipmentprofile {
			// The getter returns the stored object itself, so a caller that mutates the returned
			// ShipmentProfile changes what this record serializes without any notification from
			// MasterList.
			get {
				return this.shipmentprofileField;
			}
			set {
				// Assigning null here drops the whole shipment-profile child element from the
				// output, not just some of its content.
				this.shipmentprofileField = value;
				this.RaisePropertyChanged("shipmentprofile");
			}
		}
		
		/// <remarks/>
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
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("acceptance-date-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string acceptancedatetime {
			get {
				return this.acceptancedatetimeField;
			}
			set {
				// acceptancedatetime and deliverydatetime are single strings each, and no check
				// orders them, so a delivery earlier than acceptance is accepted.
				this.acceptancedatetimeField = value;
				this.RaisePropertyChanged("acceptancedatetime");
			}
		}
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("last-known-location-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string lastknownlocationcd {
			get {
				return this.lastknownlocationcdField;
			}
			set {
				// lastknownlocationcd is not updated when any scan or missort location changes; a
				// caller must assign it explicitly.
				this.lastknownlocationcdField = value;
				this.RaisePropertyChanged("lastknownlocationcd");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("packaging-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string packagingtype {
			get {
				return this.packagingtypeField;
			}
			set {
				// packagingtype has no fixed set of allowed values enforced here; any text,
				// including "", is stored and written.
				this.packagingtypeField = value;
				this.RaisePropertyChanged("packagingtype");
			}
		}
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("chronos-routing-key", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string chronosroutingkey {
			get {
				return this.chronosroutingkeyField;
			}
			set {
				// chronosroutingkey is opaque text to this class; it is neither built from nor
				// checked against the routing members.
				this.chronosroutingkeyField = value;
				this.RaisePropertyChanged("chronosroutingkey");
			}
		}
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("dmh-pkg-create-tmstp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dmhpkgcreatetmstp {
			get {
				return this.dmhpkgcreatetmstpField;
			}
			set {
				// dmhpkgcreatetmstp is a timestamp held as text with no parsing, so its precision
				// and layout are whatever the caller supplies.
				this.dmhpkgcreatetmstpField = value;
				this.RaisePropertyChanged("dmhpkgcreatetmstp");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofclass {
			get {
				return this.pofclassField;
			}
			set {
				// pofclass is independent of the pof step and nfd members; changing it leaves them
				// as they were.
				this.pofclassField = value;
				this.RaisePropertyChanged("pofclass");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-prev-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofprevscanloccode {
			get {
				return this.pofprevscanloccodeField;
			}
			set {
				this.pofprevscanloccodeField = value;
				this.RaisePropertyChanged("pofprevscanloccode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-next-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofnextscanloccode {
			get {
				return this.pofnextscanloccodeField;
			}
			set {
				this.pofnextscanloccodeField = value;
				this.RaisePropertyChanged("pofnextscanloccode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-step-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofstepcode {
			get {
				return this.pofstepcodeField;
			}
			set {
				// pofstepcode, its group, section and rule are four separate members; setting the
				// code does not fill in or check the other three.
				this.pofstepcodeField = value;
				this.RaisePropertyChanged("pofstepcode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-step-code-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofstepcodegroup {
			get {
				return this.pofstepcodegroupField;
			}
			set {
				this.pofstepcodegroupField = value;
				this.RaisePropertyChanged("pofstepcodegroup");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-step-code-section", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofstepcodesection {
			get {
				return this.pofstepcodesectionField;
			}
			set {
				this.pofstepcodesectionField = value;
				this.RaisePropertyChanged("pofstepcodesection");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-step-code-rule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofstepcoderule {
			get {
				return this.pofstepcoderuleField;
			}
			set {
				this.pofstepcoderuleField = value;
				this.RaisePropertyChanged("pofstepcoderule");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-nfd-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofnfdgroup {
			get {
				return this.pofnfdgroupField;
			}
			set {
				// pofnfdgroup and pofnfdsection are set independently, so one can be null while
				// the other holds a value.
				this.pofnfdgroupField = value;
				this.RaisePropertyChanged("pofnfdgroup");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("pof-nfd-section", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string pofnfdsection {
			get {
				return this.pofnfdsectionField;
			}
			set {
				this.pofnfdsectionField = value;
				this.RaisePropertyChanged("pofnfdsection");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("shared-category-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string sharedcategorycode {
			get {
				return this.sharedcategorycodeField;
			}
			set {
				// sharedcategorycode and sharedcausecode are not validated as a pair; any
				// combination of the two is stored.
				this.sharedcategorycodeField = value;
				this.RaisePropertyChanged("sharedcategorycode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("shared-cause-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string sharedcausecode {
			get {
				return this.sharedcausecodeField;
			}
			set {
				this.sharedcausecodeField = value;
				this.RaisePropertyChanged("sharedcausecode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("shared-prev-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string sharedprevscanloccode {
			get {
				return this.sharedprevscanloccodeField;
			}
			set {
				this.sharedprevscanloccodeField = value;
				this.RaisePropertyChanged("sharedprevscanloccode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("shared-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string sharedloccode {
			get {
				return this.sharedloccodeField;
			}
			set {
				// sharedloccode is not compared with sharedprevscanloccode or
				// sharednextscanloccode, so it can equal either one.
				this.sharedloccodeField = value;
				this.RaisePropertyChanged("sharedloccode");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("shared-next-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string sharednextscanloccode {
			get {
				return this.sharednextscanloccodeField;
			}
			set {
				// As with every setter here, the new value is stored before
				// "sharednextscanloccode" is raised, so a handler reading this member during the
				// callback sees the new text.
				this.sharednextscanloccodeField = value;
				this.RaisePropertyChanged("sharednextscanloccode");
			}
		}
	}
}
