  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(TypeName = "SQI-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
      public class SQIgrp : object, System.ComponentModel.INotifyPropertyChanged
      {
          private string damageobservedreasoncodeField;

          private string damageobservedlocationcodeField;

          private string damageobservedtimestampField;

          private string damageobservedtypecodeField;

          private string lostgapstatuscodeField;

          private string lostrecognizeddateField;

          private string sqicategorycodeField;

          private string sqicausecodeField;

          private string sqiexclusionreasoncodeField;

          private string sqidomesticinternationalcodeField;

          private string sqiclassificationcdField;

          private string rdlminlateqtyField;

          private string criticalscancodeField;

          private string svccommittimeField;

          private SQIgrpEventinfogroup eventinfogroupField;

          [System.Xml.Serialization.XmlElementAttribute("damage-observed-reason-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string damageobservedreasoncode
          {
              get
              {
                  return this.damageobservedreasoncodeField;
              }
              set
              {
                  this.damageobservedreasoncodeField = value;
                  this.RaisePropertyChanged("damageobservedreasoncode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("damage-observed-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string damageobservedlocationcode
          {
              get
              {
                  return this.damageobservedlocationcodeField;
              }
              set
              {
                  this.damageobservedlocationcodeField = value;
                  this.RaisePropertyChanged("damageobservedlocationcode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("damage-observed-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string damageobservedtimestamp
          {
              get
              {
                  return this.damageobservedtimestampField;
              }
              set
              {
                  this.damageobservedtimestampField = value;
                  this.RaisePropertyChanged("damageobservedtimestamp");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("damage-observed-type-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string damageobservedtypecode
          {
              get
              {
                  return this.damageobservedtypecodeField;
              }
              set
              {
                  this.damageobservedtypecodeField = value;
                  this.RaisePropertyChanged("damageobservedtypecode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("lost-gap-status-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string lostgapstatuscode
          {
              get
              {
                  return this.lostgapstatuscodeField;
              }
              set
              {
                  this.lostgapstatuscodeField = value;
                  this.RaisePropertyChanged("lostgapstatuscode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("lost-recognized-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string lostrecognizeddate
          {
              get
              {
                  return this.lostrecognizeddateField;
              }
              set
              {
                  this.lostrecognizeddateField = value;
                  this.RaisePropertyChanged("lostrecognizeddate");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("sqi-category-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string sqicategorycode
          {
              get
              {
                  return this.sqicategorycodeField;
              }
              set
              {
                  this.sqicategorycodeField = value;
                  this.RaisePropertyChanged("sqicategorycode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("sqi-cause-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string sqicausecode
          {
              get
              {
                  return this.sqicausecodeField;
              }
              set
              {
                  this.sqicausecodeField = value;
                  this.RaisePropertyChanged("sqicausecode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("sqi-exclusion-reason-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string sqiexclusionreasoncode
          {
              get
              {
                  return this.sqiexclusionreasoncodeField;
              }
              set
              {
                  this.sqiexclusionreasoncodeField = value;
                  this.RaisePropertyChanged("sqiexclusionreasoncode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("sqi-domestic-international-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string sqidomesticinternationalcode
          {
              get
              {
                  return this.sqidomesticinternationalcodeField;
              }
              set
              {
                  this.sqidomesticinternationalcodeField = value;
                  this.RaisePropertyChanged("sqidomesticinternationalcode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("sqi-classification-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string sqiclassificationcd
          {
              get
              {
                  return this.sqiclassificationcdField;
              }
              set
              {
                  this.sqiclassificationcdField = value;
                  this.RaisePropertyChanged("sqiclassificationcd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("rdl-min-late-qty", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string rdlminlateqty
          {
              get
              {
                  return this.rdlminlateqtyField;
              }
              set
              {
                  this.rdlminlateqtyField = value;
                  this.RaisePropertyChanged("rdlminlateqty");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("critical-scan-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string criticalscancode
          {
              get
              {
                  return this.criticalscancodeField;
              }
              set
              {
                  this.criticalscancodeField = value;
                  this.RaisePropertyChanged("criticalscancode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("svc-commit-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string svccommittime
          {
              get
              {
                  return this.svccommittimeField;
              }
              set
              {
                  this.svccommittimeField = value;
                  this.RaisePropertyChanged("svccommittime");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("event-info-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public SQIgrpEventinfogroup eventinfogroup
          {
              get
              {
                  return this.eventinfogroupField;
              }
              set
              {
                  this.eventinfogroupField = value;
                  this.RaisePropertyChanged("eventinfogroup");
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
