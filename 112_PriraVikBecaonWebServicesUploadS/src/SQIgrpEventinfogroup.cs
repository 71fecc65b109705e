  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.priravik.com/masterlist")]
      public class SQIgrpEventinfogroup : object, System.ComponentModel.INotifyPropertyChanged
      {
          private Eventinfogrp[] eventinfogrpField;

          [System.Xml.Serialization.XmlElementAttribute("Event-info-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
          public Eventinfogrp[] Eventinfogrp
          {
              get
              {
                  return this.eventinfogrpField;
              }
              set
              {
                  this.eventinfogrpField = value;
                  this.RaisePropertyChanged("Eventinfogrp");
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
