  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Msg-trace-audit-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
      public class Msgtraceauditgrp : object, System.ComponentModel.INotifyPropertyChanged
      {
          private string msgreceipttimestampField;

          private string msgreleasetimestampField;

          private string tracesystemnameField;

          private string tracehostsourcenameField;

          private string msgtypenameField;

          private string eventcreationtimestampField;

          private string msgpositiondescField;

          private string msghashdescField;

          [System.Xml.Serialization.XmlElementAttribute("msg-receipt-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string msgreceipttimestamp
          {
              get
              {
                  return this.msgreceipttimestampField;
              }
              set
              {
                  this.msgreceipttimestampField = value;
                  this.RaisePropertyChanged("msgreceipttimestamp");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("msg-release-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string msgreleasetimestamp
          {
              get
              {
                  return this.msgreleasetimestampField;
              }
              set
              {
                  this.msgreleasetimestampField = value;
                  this.RaisePropertyChanged("msgreleasetimestamp");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("trace-system-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string tracesystemname
          {
              get
              {
                  return this.tracesystemnameField;
              }
              set
              {
                  this.tracesystemnameField = value;
                  this.RaisePropertyChanged("tracesystemname");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("trace-host-source-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string tracehostsourcename
          {
              get
              {
                  return this.tracehostsourcenameField;
              }
              set
              {
                  this.tracehostsourcenameField = value;
                  this.RaisePropertyChanged("tracehostsourcename");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("msg-type-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string msgtypename
          {
              get
              {
                  return this.msgtypenameField;
              }
              set
              {
                  this.msgtypenameField = value;
                  this.RaisePropertyChanged("msgtypename");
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

          [System.Xml.Serialization.XmlElementAttribute("msg-position-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string msgpositiondesc
          {
              get
              {
                  return this.msgpositiondescField;
              }
              set
              {
                  this.msgpositiondescField = value;
                  this.RaisePropertyChanged("msgpositiondesc");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("msg-hash-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string msghashdesc
          {
              get
              {
                  return this.msghashdescField;
              }
              set
              {
                  this.msghashdescField = value;
                  this.RaisePropertyChanged("msghashdesc");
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
