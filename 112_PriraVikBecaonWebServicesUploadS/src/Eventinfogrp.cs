  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Event-info-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
      public class Eventinfogrp : object, System.ComponentModel.INotifyPropertyChanged
      {
          private string employeenumberField;

          private string trackdateField;

          private string trackexceptioncodeField;

          private string tracklocationcodeField;

          private string trackscantimeField;

          private string tracktypeField;

          private string tracksourcecdField;

          private string trackgmtpostdateField;

          private string trackgmtposttimeField;

          private string tracktransmitcodeField;

          private string eventcreationtimestampField;

          private string sepgmtposttimestampField;

          private EventinfogrpMsgtraceauditgroup msgtraceauditgroupField;

          private string eventdescField;

          [System.Xml.Serialization.XmlElementAttribute("employee-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string employeenumber
          {
              get
              {
                  return this.employeenumberField;
              }
              set
              {
                  this.employeenumberField = value;
                  this.RaisePropertyChanged("employeenumber");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string trackdate
          {
              get
              {
                  return this.trackdateField;
              }
              set
              {
                  this.trackdateField = value;
                  this.RaisePropertyChanged("trackdate");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-exception-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string trackexceptioncode
          {
              get
              {
                  return this.trackexceptioncodeField;
              }
              set
              {
                  this.trackexceptioncodeField = value;
                  this.RaisePropertyChanged("trackexceptioncode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string tracklocationcode
          {
              get
              {
                  return this.tracklocationcodeField;
              }
              set
              {
                  this.tracklocationcodeField = value;
                  this.RaisePropertyChanged("tracklocationcode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string trackscantime
          {
              get
              {
                  return this.trackscantimeField;
              }
              set
              {
                  this.trackscantimeField = value;
                  this.RaisePropertyChanged("trackscantime");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string tracktype
          {
              get
              {
                  return this.tracktypeField;
              }
              set
              {
                  this.tracktypeField = value;
                  this.RaisePropertyChanged("tracktype");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-source-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string tracksourcecd
          {
              get
              {
                  return this.tracksourcecdField;
              }
              set
              {
                  this.tracksourcecdField = value;
                  this.RaisePropertyChanged("tracksourcecd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string trackgmtpostdate
          {
              get
              {
                  return this.trackgmtpostdateField;
              }
              set
              {
                  this.trackgmtpostdateField = value;
                  this.RaisePropertyChanged("trackgmtpostdate");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string trackgmtposttime
          {
              get
              {
                  return this.trackgmtposttimeField;
              }
              set
              {
                  this.trackgmtposttimeField = value;
                  this.RaisePropertyChanged("trackgmtposttime");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("track-transmit-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string tracktransmitcode
          {
              get
              {
                  return this.tracktransmitcodeField;
              }
              set
              {
                  this.tracktransmitcodeField = value;
                  this.RaisePropertyChanged("tracktransmitcode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("event-creation-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string eventcreationtimestamp
          {
              get
              {
                  return this.eventcreationtimestampField;
              }
              set
              {
                  this.eventcreationtimestampField = value;
                  this.RaisePropertyChanged("eventcreationtimestamp");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("sep-gmt-post-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string sepgmtposttimestamp
          {
              get
              {
                  return this.sepgmtposttimestampField;
              }
              set
              {
                  this.sepgmtposttimestampField = value;
                  this.RaisePropertyChanged("sepgmtposttimestamp");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("msg-trace-audit-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public EventinfogrpMsgtraceauditgroup msgtraceauditgroup
          {
              get
              {
                  return this.msgtraceauditgroupField;
              }
              set
              {
                  this.msgtraceauditgroupField = value;
                  this.RaisePropertyChanged("msgtraceauditgroup");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("event-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string eventdesc
          {
              get
              {
                  return this.eventdescField;
              }
              set
              {
                  this.eventdescField = value;
                  this.RaisePropertyChanged("eventdesc");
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
