  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.priravik.com/masterlist")]
      public class EventinfogrpMsgtraceauditgroup : object, System.ComponentModel.INotifyPropertyChanged
      {
          private Msgtraceauditgrp[] msgtraceauditgrpField;

          [System.Xml.Serialization.XmlElementAttribute("Msg-trace-audit-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
          public Msgtraceauditgrp[] Msgtraceauditgrp
          {
              get
              {
                  return this.msgtraceauditgrpField;
              }
              set
              {
                  this.msgtraceauditgrpField = value;
                  this.RaisePropertyChanged("Msgtraceauditgrp");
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
