namespace PriraVik.Becaon.WebServices.UploadScan
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "COS2-commit-parms-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class COS2commitparmsgrp : object, System.ComponentModel.INotifyPropertyChanged
    {
        private string cos2eventtimestampairbilltypecdField;
        private string cos2trackitemnumberField;
        private string cos2svccommittimestampField;
        private string cos2tracktypeField;
        private string cos2eventcreationtimestampField;
        private string cos2pickuproutenumberField;
        private string cos2baseservicecdField;
        private string cos2serviceareaField;
        private string cos2originserviceareaField;
        private string cos2deliverylocationcodeField;
        private string cos2pickupstoptypeField;
        private string cos2approvedcommitflagField;
        private string cos2packageweightField;
        private string cos2weightuomField;
        private string cos2customscurrencycodeField;
        private string cos2customsvalueField;
        private string cos2trackingitemformcdField;
        private string cos2pkginternationalflagField;
        private string cos2airbilltypecodeField;
        private string cos2commitmainframereturncodeField;
        private string cos2gnslsbamessagescodegroupField;
        private string cos2subsequentcommitdatetimeField;
        private string cos2adjusteddatetimeField;
        private string cos2adjustedtypecodeField;
        private string cos2eventtimestampcustomscurrencycdField;
        private string cos2eventtimestampcustomsvalueField;
        private string cos2eventtimestampdeliverylocationcdField;
        private string cos2eventtimestampdropofflocflagField;
        private string cos2eventtimestamppackageweightField;
        private string cos2eventtimestamppackageweightuomField;
        private string cos2eventtimestamppickuproutenumberField;
        private string cos2eventtimestamptrackingitemformcdField;
        private string cos2eventtracktypeairbilltypecdField;
        private string cos2eventtracktypecustomscurrencycdField;
        private string cos2eventtracktypecustomsvalueField;
        private string cos2eventtracktypedeliverylocationcdField;
        private string cos2eventtracktypedropofflocflagField;
        private string cos2eventtracktypepackageweightField;
        private string cos2eventtracktypepackageweightuomField;
        private string cos2eventtracktypepickuproutenumberField;
        private string cos2eventtracktypetrackingitemformcdField;
        private string cos2eventtracktypepackagingtypecdField;
        private string cos2eventimsreturncorpbaseservicecdField;
        private string cos2eventimsreturnpackagingtypecdField;
        private string cos2eventtimestampcorpbaseservicecdField;
        private string cos2eventtimestamppackagingtypecdField;
        private string cos2eventtracktypecorpbaseservicecdField;
        private string cos2eventtracktypeshipdateField;
        private string cos2eventtimestampshipdateField;
        private string cos2eventimsreturnshipdateField;
        private string cos2eventtracktypeservicetypeField;
        private string cos2eventtimestampservicetypeField;
        private string cos2eventimsreturnservicetypeField;
        private string cos2eventtracktypeoriginlocationcodeField;
        private string cos2eventtimestamporiginlocationcodeField;
        private string cos2eventimsreturnoriginlocationcodeField;
        private string cos2eventtracktypeoriginpostalcodeField;
        private string cos2eventtimestamporiginpostalcodeField;
        private string cos2eventimsreturnoriginpostalcodeField;
        private string cos2eventtracktypeorigincountrycodeField;
        private string cos2eventtimestamporigincountrycodeField;
        private string cos2eventimsreturnorigincountrycodeField;
        private string cos2eventtracktypeorigincitynameField;
        private string cos2eventtimestamporigincitynameField;
        private string cos2eventimsreturnorigincitynameField;
        private string cos2eventtracktypeoriginstatecodeField;
        private string cos2eventtimestamporiginstatecodeField;
        private string cos2eventimsreturnoriginstatecodeField;
        private string cos2eventtracktypedestlocationcodeField;
        private string cos2eventtimestampdestlocationcodeField;
        private string cos2eventimsreturndestlocationcodeField;
        private string cos2eventtracktypedestpostalcodeField;
        private string cos2eventtimestampdestpostalcodeField;
        private string cos2eventimsreturndestpostalcodeField;
        private string cos2eventtracktypedestcountrycodeField;
        private string cos2eventtimestampdestcountrycodeField;
        private string cos2eventimsreturndestcountrycodeField;
        private string cos2eventtracktypedestcitynameField;
        private string cos2eventtimestampdestcitynameField;
        private string cos2eventimsreturndestcitynameField;
        private string cos2eventtracktypedeststatecodeField;
        private string cos2eventtimestampdeststatecodeField;
        private string cos2eventimsreturndeststatecodeField;
        private string cos2eventtracktypespecialhandlingcdgrpField;
        private string cos2eventtimestampspecialhandlingcdgrpField;
        private string cos2eventimsreturnspecialhandlingcdgrpField;
        private string cos2eventtracktypedestserviceareaField;
        private string cos2eventtimestampdestserviceareaField;
        private string cos2eventimsreturndestserviceareaField;
        private string cos2eventtracktypecommodityField;
        private string cos2eventtimestampcommodityField;
        private string cos2eventimsreturncommodityField;
        private string cos2eventtracktypedocnondocflagField;
        private string cos2eventtimestampdocnondocflagField;
        private string cos2eventimsreturndocnondocflagField;
        private string cos2eventtracktypebrokerlocationcodeField;
        private string cos2eventtimestampbrokerlocationcodeField;
        private string cos2eventimsreturnbrokerlocationcodeField;
        private string cos2eventtracktypebrokercitynameField;
        private string cos2eventtimestampbrokercitynameField;
        private string cos2eventimsreturnbrokercitynameField;
        private string cos2eventtracktypebrokerstatecodeField;
        private string cos2eventtimestampbrokerstatecodeField;
        private string cos2eventimsreturnbrokerstatecodeField;
        private string cos2eventtracktypebrokercountrycodeField;
        private string cos2eventtimestampbrokercountrycodeField;
        private string cos2eventimsreturnbrokercountrycodeField;
        private string cos2eventtracktypebrokerpostalcodeField;
        private string cos2eventtimestampbrokerpostalcodeField;
        private string cos2eventimsreturnbrokerpostalcodeField;

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-airbill-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampairbilltypecd
        {
            get
            {
                return this.cos2eventtimestampairbilltypecdField;
            }
            set
            {
                this.cos2eventtimestampairbilltypecdField = value;
                this.RaisePropertyChanged("cos2eventtimestampairbilltypecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-track-item-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2trackitemnumber
        {
            get
            {
                return this.cos2trackitemnumberField;
            }
            set
            {
                this.cos2trackitemnumberField = value;
                this.RaisePropertyChanged("cos2trackitemnumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-svc-commit-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2svccommittimestamp
        {
            get
            {
                return this.cos2svccommittimestampField;
            }
            set
            {
                this.cos2svccommittimestampField = value;
                this.RaisePropertyChanged("cos2svccommittimestamp");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-track-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2tracktype
        {
            get
            {
                return this.cos2tracktypeField;
            }
            set
            {
                this.cos2tracktypeField = value;
                this.RaisePropertyChanged("cos2tracktype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-creation-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventcreationtimestamp
        {
            get
            {
                return this.cos2eventcreationtimestampField;
            }
            set
            {
                this.cos2eventcreationtimestampField = value;
                this.RaisePropertyChanged("cos2eventcreationtimestamp");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-pickup-route-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2pickuproutenumber
        {
            get
            {
                return this.cos2pickuproutenumberField;
            }
            set
            {
                this.cos2pickuproutenumberField = value;
                this.RaisePropertyChanged("cos2pickuproutenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-base-service-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2baseservicecd
        {
            get
            {
                return this.cos2baseservicecdField;
            }
            set
            {
                this.cos2baseservicecdField = value;
                this.RaisePropertyChanged("cos2baseservicecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-service-area", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2servicearea
        {
            get
            {
                return this.cos2serviceareaField;
            }
            set
            {
                this.cos2serviceareaField = value;
                this.RaisePropertyChanged("cos2servicearea");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-origin-service-area", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2originservicearea
        {
            get
            {
                return this.cos2originserviceareaField;
            }
            set
            {
                this.cos2originserviceareaField = value;
                this.RaisePropertyChanged("cos2originservicearea");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-delivery-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2deliverylocationcode
        {
            get
            {
                return this.cos2deliverylocationcodeField;
            }
            set
            {
                this.cos2deliverylocationcodeField = value;
                this.RaisePropertyChanged("cos2deliverylocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-pickup-stop-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2pickupstoptype
        {
            get
            {
                return this.cos2pickupstoptypeField;
            }
            set
            {
                this.cos2pickupstoptypeField = value;
                this.RaisePropertyChanged("cos2pickupstoptype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-approved-commit-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2approvedcommitflag
        {
            get
            {
                return this.cos2approvedcommitflagField;
            }
            set
            {
                this.cos2approvedcommitflagField = value;
                this.RaisePropertyChanged("cos2approvedcommitflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-package-weight", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2packageweight
        {
            get
            {
                return this.cos2packageweightField;
            }
            set
            {
                this.cos2packageweightField = value;
                this.RaisePropertyChanged("cos2packageweight");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-weight-uom", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2weightuom
        {
            get
            {
                return this.cos2weightuomField;
            }
            set
            {
                this.cos2weightuomField = value;
                this.RaisePropertyChanged("cos2weightuom");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-customs-currency-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2customscurrencycode
        {
            get
            {
                return this.cos2customscurrencycodeField;
            }
            set
            {
                this.cos2customscurrencycodeField = value;
                this.RaisePropertyChanged("cos2customscurrencycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-customs-value", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2customsvalue
        {
            get
            {
                return this.cos2customsvalueField;
            }
            set
            {
                this.cos2customsvalueField = value;
                this.RaisePropertyChanged("cos2customsvalue");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-tracking-item-form-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2trackingitemformcd
        {
            get
            {
                return this.cos2trackingitemformcdField;
            }
            set
            {
                this.cos2trackingitemformcdField = value;
                this.RaisePropertyChanged("cos2trackingitemformcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-pkg-international-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2pkginternationalflag
        {
            get
            {
                return this.cos2pkginternationalflagField;
            }
            set
            {
                this.cos2pkginternationalflagField = value;
                this.RaisePropertyChanged("cos2pkginternationalflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-airbill-type-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2airbilltypecode
        {
            get
            {
                return this.cos2airbilltypecodeField;
            }
            set
            {
                this.cos2airbilltypecodeField = value;
                this.RaisePropertyChanged("cos2airbilltypecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-commit-mainframe-return-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2commitmainframereturncode
        {
            get
            {
                return this.cos2commitmainframereturncodeField;
            }
            set
            {
                this.cos2commitmainframereturncodeField = value;
                this.RaisePropertyChanged("cos2commitmainframereturncode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-gnsl-sba-messages-code-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2gnslsbamessagescodegroup
        {
            get
            {
                return this.cos2gnslsbamessagescodegroupField;
            }
            set
            {
                this.cos2gnslsbamessagescodegroupField = value;
                this.RaisePropertyChanged("cos2gnslsbamessagescodegroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-subsequent-commit-date-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2subsequentcommitdatetime
        {
            get
            {
                return this.cos2subsequentcommitdatetimeField;
            }
            set
            {
                this.cos2subsequentcommitdatetimeField = value;
                this.RaisePropertyChanged("cos2subsequentcommitdatetime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-adjusted-date-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2adjusteddatetime
        {
            get
            {
                return this.cos2adjusteddatetimeField;
            }
            set
            {
                this.cos2adjusteddatetimeField = value;
                this.RaisePropertyChanged("cos2adjusteddatetime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-adjusted-type-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2adjustedtypecode
        {
            get
            {
                return this.cos2adjustedtypecodeField;
            }
            set
            {
                this.cos2adjustedtypecodeField = value;
                this.RaisePropertyChanged("cos2adjustedtypecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-customs-currency-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampcustomscurrencycd
        {
            get
            {
                return this.cos2eventtimestampcustomscurrencycdField;
            }
            set
            {
                this.cos2eventtimestampcustomscurrencycdField = value;
                this.RaisePropertyChanged("cos2eventtimestampcustomscurrencycd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-customs-value", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampcustomsvalue
        {
            get
            {
                return this.cos2eventtimestampcustomsvalueField;
            }
            set
            {
                this.cos2eventtimestampcustomsvalueField = value;
                this.RaisePropertyChanged("cos2eventtimestampcustomsvalue");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-delivery-location-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdeliverylocationcd
        {
            get
            {
                return this.cos2eventtimestampdeliverylocationcdField;
            }
            set
            {
                this.cos2eventtimestampdeliverylocationcdField = value;
                this.RaisePropertyChanged("cos2eventtimestampdeliverylocationcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-drop-off-loc-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdropofflocflag
        {
            get
            {
                return this.cos2eventtimestampdropofflocflagField;
            }
            set
            {
                this.cos2eventtimestampdropofflocflagField = value;
                this.RaisePropertyChanged("cos2eventtimestampdropofflocflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-package-weight", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamppackageweight
        {
            get
            {
                return this.cos2eventtimestamppackageweightField;
            }
            set
            {
                this.cos2eventtimestamppackageweightField = value;
                this.RaisePropertyChanged("cos2eventtimestamppackageweight");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-package-weight-uom", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamppackageweightuom
        {
            get
            {
                return this.cos2eventtimestamppackageweightuomField;
            }
            set
            {
                this.cos2eventtimestamppackageweightuomField = value;
                this.RaisePropertyChanged("cos2eventtimestamppackageweightuom");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-pickup-route-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamppickuproutenumber
        {
            get
            {
                return this.cos2eventtimestamppickuproutenumberField;
            }
            set
            {
                this.cos2eventtimestamppickuproutenumberField = value;
                this.RaisePropertyChanged("cos2eventtimestamppickuproutenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-tracking-item-form-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamptrackingitemformcd
        {
            get
            {
                return this.cos2eventtimestamptrackingitemformcdField;
            }
            set
            {
                this.cos2eventtimestamptrackingitemformcdField = value;
                this.RaisePropertyChanged("cos2eventtimestamptrackingitemformcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-airbill-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeairbilltypecd
        {
            get
            {
                return this.cos2eventtracktypeairbilltypecdField;
            }
            set
            {
                this.cos2eventtracktypeairbilltypecdField = value;
                this.RaisePropertyChanged("cos2eventtracktypeairbilltypecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-customs-currency-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypecustomscurrencycd
        {
            get
            {
                return this.cos2eventtracktypecustomscurrencycdField;
            }
            set
            {
                this.cos2eventtracktypecustomscurrencycdField = value;
                this.RaisePropertyChanged("cos2eventtracktypecustomscurrencycd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-customs-value", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypecustomsvalue
        {
            get
            {
                return this.cos2eventtracktypecustomsvalueField;
            }
            set
            {
                this.cos2eventtracktypecustomsvalueField = value;
                this.RaisePropertyChanged("cos2eventtracktypecustomsvalue");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-delivery-location-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedeliverylocationcd
        {
            get
            {
                return this.cos2eventtracktypedeliverylocationcdField;
            }
            set
            {
                this.cos2eventtracktypedeliverylocationcdField = value;
                this.RaisePropertyChanged("cos2eventtracktypedeliverylocationcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-drop-off-loc-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedropofflocflag
        {
            get
            {
                return this.cos2eventtracktypedropofflocflagField;
            }
            set
            {
                this.cos2eventtracktypedropofflocflagField = value;
                this.RaisePropertyChanged("cos2eventtracktypedropofflocflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-package-weight", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypepackageweight
        {
            get
            {
                return this.cos2eventtracktypepackageweightField;
            }
            set
            {
                this.cos2eventtracktypepackageweightField = value;
                this.RaisePropertyChanged("cos2eventtracktypepackageweight");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-package-weight-uom", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypepackageweightuom
        {
            get
            {
                return this.cos2eventtracktypepackageweightuomField;
            }
            set
            {
                this.cos2eventtracktypepackageweightuomField = value;
                this.RaisePropertyChanged("cos2eventtracktypepackageweightuom");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-pickup-route-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypepickuproutenumber
        {
            get
            {
                return this.cos2eventtracktypepickuproutenumberField;
            }
            set
            {
                this.cos2eventtracktypepickuproutenumberField = value;
                this.RaisePropertyChanged("cos2eventtracktypepickuproutenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-tracking-item-form-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypetrackingitemformcd
        {
            get
            {
                return this.cos2eventtracktypetrackingitemformcdField;
            }
            set
            {
                this.cos2eventtracktypetrackingitemformcdField = value;
                this.RaisePropertyChanged("cos2eventtracktypetrackingitemformcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-packaging-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypepackagingtypecd
        {
            get
            {
                return this.cos2eventtracktypepackagingtypecdField;
            }
            set
            {
                this.cos2eventtracktypepackagingtypecdField = value;
                this.RaisePropertyChanged("cos2eventtracktypepackagingtypecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-corp-base-service-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturncorpbaseservicecd
        {
            get
            {
                return this.cos2eventimsreturncorpbaseservicecdField;
            }
            set
            {
                this.cos2eventimsreturncorpbaseservicecdField = value;
                this.RaisePropertyChanged("cos2eventimsreturncorpbaseservicecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-packaging-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnpackagingtypecd
        {
            get
            {
                return this.cos2eventimsreturnpackagingtypecdField;
            }
            set
            {
                this.cos2eventimsreturnpackagingtypecdField = value;
                this.RaisePropertyChanged("cos2eventimsreturnpackagingtypecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-corp-base-service-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampcorpbaseservicecd
        {
            get
            {
                return this.cos2eventtimestampcorpbaseservicecdField;
            }
            set
            {
                this.cos2eventtimestampcorpbaseservicecdField = value;
                this.RaisePropertyChanged("cos2eventtimestampcorpbaseservicecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-packaging-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamppackagingtypecd
        {
            get
            {
                return this.cos2eventtimestamppackagingtypecdField;
            }
            set
            {
                this.cos2eventtimestamppackagingtypecdField = value;
                this.RaisePropertyChanged("cos2eventtimestamppackagingtypecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-corp-base-service-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypecorpbaseservicecd
        {
            get
            {
                return this.cos2eventtracktypecorpbaseservicecdField;
            }
            set
            {
                this.cos2eventtracktypecorpbaseservicecdField = value;
                this.RaisePropertyChanged("cos2eventtracktypecorpbaseservicecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-ship-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeshipdate
        {
            get
            {
                return this.cos2eventtracktypeshipdateField;
            }
            set
            {
                this.cos2eventtracktypeshipdateField = value;
                this.RaisePropertyChanged("cos2eventtracktypeshipdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-ship-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampshipdate
        {
            get
            {
                return this.cos2eventtimestampshipdateField;
            }
            set
            {
                this.cos2eventtimestampshipdateField = value;
                this.RaisePropertyChanged("cos2eventtimestampshipdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-ship-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnshipdate
        {
            get
            {
                return this.cos2eventimsreturnshipdateField;
            }
            set
            {
                this.cos2eventimsreturnshipdateField = value;
                this.RaisePropertyChanged("cos2eventimsreturnshipdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-service-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeservicetype
        {
            get
            {
                return this.cos2eventtracktypeservicetypeField;
            }
            set
            {
                this.cos2eventtracktypeservicetypeField = value;
                this.RaisePropertyChanged("cos2eventtracktypeservicetype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-service-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampservicetype
        {
            get
            {
                return this.cos2eventtimestampservicetypeField;
            }
            set
            {
                this.cos2eventtimestampservicetypeField = value;
                this.RaisePropertyChanged("cos2eventtimestampservicetype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-service-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnservicetype
        {
            get
            {
                return this.cos2eventimsreturnservicetypeField;
            }
            set
            {
                this.cos2eventimsreturnservicetypeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnservicetype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-origin-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeoriginlocationcode
        {
            get
            {
                return this.cos2eventtracktypeoriginlocationcodeField;
            }
            set
            {
                this.cos2eventtracktypeoriginlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypeoriginlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-origin-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamporiginlocationcode
        {
            get
            {
                return this.cos2eventtimestamporiginlocationcodeField;
            }
            set
            {
                this.cos2eventtimestamporiginlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventtimestamporiginlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-origin-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnoriginlocationcode
        {
            get
            {
                return this.cos2eventimsreturnoriginlocationcodeField;
            }
            set
            {
                this.cos2eventimsreturnoriginlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnoriginlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-origin-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeoriginpostalcode
        {
            get
            {
                return this.cos2eventtracktypeoriginpostalcodeField;
            }
            set
            {
                this.cos2eventtracktypeoriginpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypeoriginpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-origin-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamporiginpostalcode
        {
            get
            {
                return this.cos2eventtimestamporiginpostalcodeField;
            }
            set
            {
                this.cos2eventtimestamporiginpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventtimestamporiginpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-origin-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnoriginpostalcode
        {
            get
            {
                return this.cos2eventimsreturnoriginpostalcodeField;
            }
            set
            {
                this.cos2eventimsreturnoriginpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnoriginpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-origin-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeorigincountrycode
        {
            get
            {
                return this.cos2eventtracktypeorigincountrycodeField;
            }
            set
            {
                this.cos2eventtracktypeorigincountrycodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypeorigincountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-origin-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamporigincountrycode
        {
            get
            {
                return this.cos2eventtimestamporigincountrycodeField;
            }
            set
            {
                this.cos2eventtimestamporigincountrycodeField = value;
                this.RaisePropertyChanged("cos2eventtimestamporigincountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-origin-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnorigincountrycode
        {
            get
            {
                return this.cos2eventimsreturnorigincountrycodeField;
            }
            set
            {
                this.cos2eventimsreturnorigincountrycodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnorigincountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-origin-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeorigincityname
        {
            get
            {
                return this.cos2eventtracktypeorigincitynameField;
            }
            set
            {
                this.cos2eventtracktypeorigincitynameField = value;
                this.RaisePropertyChanged("cos2eventtracktypeorigincityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-origin-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamporigincityname
        {
            get
            {
                return this.cos2eventtimestamporigincitynameField;
            }
            set
            {
                this.cos2eventtimestamporigincitynameField = value;
                this.RaisePropertyChanged("cos2eventtimestamporigincityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-origin-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnorigincityname
        {
            get
            {
                return this.cos2eventimsreturnorigincitynameField;
            }
            set
            {
                this.cos2eventimsreturnorigincitynameField = value;
                this.RaisePropertyChanged("cos2eventimsreturnorigincityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-origin-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypeoriginstatecode
        {
            get
            {
                return this.cos2eventtracktypeoriginstatecodeField;
            }
            set
            {
                this.cos2eventtracktypeoriginstatecodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypeoriginstatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-origin-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestamporiginstatecode
        {
            get
            {
                return this.cos2eventtimestamporiginstatecodeField;
            }
            set
            {
                this.cos2eventtimestamporiginstatecodeField = value;
                this.RaisePropertyChanged("cos2eventtimestamporiginstatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-origin-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnoriginstatecode
        {
            get
            {
                return this.cos2eventimsreturnoriginstatecodeField;
            }
            set
            {
                this.cos2eventimsreturnoriginstatecodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnoriginstatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-dest-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedestlocationcode
        {
            get
            {
                return this.cos2eventtracktypedestlocationcodeField;
            }
            set
            {
                this.cos2eventtracktypedestlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypedestlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-dest-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdestlocationcode
        {
            get
            {
                return this.cos2eventtimestampdestlocationcodeField;
            }
            set
            {
                this.cos2eventtimestampdestlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampdestlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-dest-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturndestlocationcode
        {
            get
            {
                return this.cos2eventimsreturndestlocationcodeField;
            }
            set
            {
                this.cos2eventimsreturndestlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturndestlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-dest-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedestpostalcode
        {
            get
            {
                return this.cos2eventtracktypedestpostalcodeField;
            }
            set
            {
                this.cos2eventtracktypedestpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypedestpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-dest-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdestpostalcode
        {
            get
            {
                return this.cos2eventtimestampdestpostalcodeField;
            }
            set
            {
                this.cos2eventtimestampdestpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampdestpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-dest-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturndestpostalcode
        {
            get
            {
                return this.cos2eventimsreturndestpostalcodeField;
            }
            set
            {
                this.cos2eventimsreturndestpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturndestpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-dest-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedestcountrycode
        {
            get
            {
                return this.cos2eventtracktypedestcountrycodeField;
            }
            set
            {
                this.cos2eventtracktypedestcountrycodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypedestcountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-dest-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdestcountrycode
        {
            get
            {
                return this.cos2eventtimestampdestcountrycodeField;
            }
            set
            {
                this.cos2eventtimestampdestcountrycodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampdestcountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-dest-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturndestcountrycode
        {
            get
            {
                return this.cos2eventimsreturndestcountrycodeField;
            }
            set
            {
                this.cos2eventimsreturndestcountrycodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturndestcountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-dest-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedestcityname
        {
            get
            {
                return this.cos2eventtracktypedestcitynameField;
            }
            set
            {
                this.cos2eventtracktypedestcitynameField = value;
                this.RaisePropertyChanged("cos2eventtracktypedestcityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-dest-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdestcityname
        {
            get
            {
                return this.cos2eventtimestampdestcitynameField;
            }
            set
            {
                this.cos2eventtimestampdestcitynameField = value;
                this.RaisePropertyChanged("cos2eventtimestampdestcityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-dest-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturndestcityname
        {
            get
            {
                return this.cos2eventimsreturndestcitynameField;
            }
            set
            {
                this.cos2eventimsreturndestcitynameField = value;
                this.RaisePropertyChanged("cos2eventimsreturndestcityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-dest-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedeststatecode
        {
            get
            {
                return this.cos2eventtracktypedeststatecodeField;
            }
            set
            {
                this.cos2eventtracktypedeststatecodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypedeststatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-dest-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdeststatecode
        {
            get
            {
                return this.cos2eventtimestampdeststatecodeField;
            }
            set
            {
                this.cos2eventtimestampdeststatecodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampdeststatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-dest-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturndeststatecode
        {
            get
            {
                return this.cos2eventimsreturndeststatecodeField;
            }
            set
            {
                this.cos2eventimsreturndeststatecodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturndeststatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-special-handling-cd-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypespecialhandlingcdgrp
        {
            get
            {
                return this.cos2eventtracktypespecialhandlingcdgrpField;
            }
            set
            {
                this.cos2eventtracktypespecialhandlingcdgrpField = value;
                this.RaisePropertyChanged("cos2eventtracktypespecialhandlingcdgrp");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-special-handling-cd-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampspecialhandlingcdgrp
        {
            get
            {
                return this.cos2eventtimestampspecialhandlingcdgrpField;
            }
            set
            {
                this.cos2eventtimestampspecialhandlingcdgrpField = value;
                this.RaisePropertyChanged("cos2eventtimestampspecialhandlingcdgrp");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-special-handling-cd-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnspecialhandlingcdgrp
        {
            get
            {
                return this.cos2eventimsreturnspecialhandlingcdgrpField;
            }
            set
            {
                this.cos2eventimsreturnspecialhandlingcdgrpField = value;
                this.RaisePropertyChanged("cos2eventimsreturnspecialhandlingcdgrp");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-dest-service-area", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedestservicearea
        {
            get
            {
                return this.cos2eventtracktypedestserviceareaField;
            }
            set
            {
                this.cos2eventtracktypedestserviceareaField = value;
                this.RaisePropertyChanged("cos2eventtracktypedestservicearea");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-dest-service-area", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdestservicearea
        {
            get
            {
                return this.cos2eventtimestampdestserviceareaField;
            }
            set
            {
                this.cos2eventtimestampdestserviceareaField = value;
                this.RaisePropertyChanged("cos2eventtimestampdestservicearea");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-dest-service-area", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturndestservicearea
        {
            get
            {
                return this.cos2eventimsreturndestserviceareaField;
            }
            set
            {
                this.cos2eventimsreturndestserviceareaField = value;
                this.RaisePropertyChanged("cos2eventimsreturndestservicearea");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-commodity", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypecommodity
        {
            get
            {
                return this.cos2eventtracktypecommodityField;
            }
            set
            {
                this.cos2eventtracktypecommodityField = value;
                this.RaisePropertyChanged("cos2eventtracktypecommodity");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-commodity", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampcommodity
        {
            get
            {
                return this.cos2eventtimestampcommodityField;
            }
            set
            {
                this.cos2eventtimestampcommodityField = value;
                this.RaisePropertyChanged("cos2eventtimestampcommodity");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-commodity", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturncommodity
        {
            get
            {
                return this.cos2eventimsreturncommodityField;
            }
            set
            {
                this.cos2eventimsreturncommodityField = value;
                this.RaisePropertyChanged("cos2eventimsreturncommodity");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-doc-nondoc-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypedocnondocflag
        {
            get
            {
                return this.cos2eventtracktypedocnondocflagField;
            }
            set
            {
                this.cos2eventtracktypedocnondocflagField = value;
                this.RaisePropertyChanged("cos2eventtracktypedocnondocflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-doc-nondoc-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampdocnondocflag
        {
            get
            {
                return this.cos2eventtimestampdocnondocflagField;
            }
            set
            {
                this.cos2eventtimestampdocnondocflagField = value;
                this.RaisePropertyChanged("cos2eventtimestampdocnondocflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-doc-nondoc-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturndocnondocflag
        {
            get
            {
                return this.cos2eventimsreturndocnondocflagField;
            }
            set
            {
                this.cos2eventimsreturndocnondocflagField = value;
                this.RaisePropertyChanged("cos2eventimsreturndocnondocflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-broker-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypebrokerlocationcode
        {
            get
            {
                return this.cos2eventtracktypebrokerlocationcodeField;
            }
            set
            {
                this.cos2eventtracktypebrokerlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypebrokerlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-broker-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampbrokerlocationcode
        {
            get
            {
                return this.cos2eventtimestampbrokerlocationcodeField;
            }
            set
            {
                this.cos2eventtimestampbrokerlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampbrokerlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-broker-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnbrokerlocationcode
        {
            get
            {
                return this.cos2eventimsreturnbrokerlocationcodeField;
            }
            set
            {
                this.cos2eventimsreturnbrokerlocationcodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnbrokerlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-broker-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypebrokercityname
        {
            get
            {
                return this.cos2eventtracktypebrokercitynameField;
            }
            set
            {
                this.cos2eventtracktypebrokercitynameField = value;
                this.RaisePropertyChanged("cos2eventtracktypebrokercityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-broker-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampbrokercityname
        {
            get
            {
                return this.cos2eventtimestampbrokercitynameField;
            }
            set
            {
                this.cos2eventtimestampbrokercitynameField = value;
                this.RaisePropertyChanged("cos2eventtimestampbrokercityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-broker-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnbrokercityname
        {
            get
            {
                return this.cos2eventimsreturnbrokercitynameField;
            }
            set
            {
                this.cos2eventimsreturnbrokercitynameField = value;
                this.RaisePropertyChanged("cos2eventimsreturnbrokercityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-broker-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypebrokerstatecode
        {
            get
            {
                return this.cos2eventtracktypebrokerstatecodeField;
            }
            set
            {
                this.cos2eventtracktypebrokerstatecodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypebrokerstatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-broker-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampbrokerstatecode
        {
            get
            {
                return this.cos2eventtimestampbrokerstatecodeField;
            }
            set
            {
                this.cos2eventtimestampbrokerstatecodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampbrokerstatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-broker-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnbrokerstatecode
        {
            get
            {
                return this.cos2eventimsreturnbrokerstatecodeField;
            }
            set
            {
                this.cos2eventimsreturnbrokerstatecodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnbrokerstatecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-broker-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypebrokercountrycode
        {
            get
            {
                return this.cos2eventtracktypebrokercountrycodeField;
            }
            set
            {
                this.cos2eventtracktypebrokercountrycodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypebrokercountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-broker-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampbrokercountrycode
        {
            get
            {
                return this.cos2eventtimestampbrokercountrycodeField;
            }
            set
            {
                this.cos2eventtimestampbrokercountrycodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampbrokercountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-broker-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnbrokercountrycode
        {
            get
            {
                return this.cos2eventimsreturnbrokercountrycodeField;
            }
            set
            {
                this.cos2eventimsreturnbrokercountrycodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnbrokercountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-track-type-broker-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtracktypebrokerpostalcode
        {
            get
            {
                return this.cos2eventtracktypebrokerpostalcodeField;
            }
            set
            {
                this.cos2eventtracktypebrokerpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventtracktypebrokerpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-timestamp-broker-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventtimestampbrokerpostalcode
        {
            get
            {
                return this.cos2eventtimestampbrokerpostalcodeField;
            }
            set
            {
                this.cos2eventtimestampbrokerpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventtimestampbrokerpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-broker-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnbrokerpostalcode
        {
            get
            {
                return this.cos2eventimsreturnbrokerpostalcodeField;
            }
            set
            {
                this.cos2eventimsreturnbrokerpostalcodeField = value;
                this.RaisePropertyChanged("cos2eventimsreturnbrokerpostalcode");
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
