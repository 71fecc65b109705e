  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.priravik.com/masterlist")]
      public class LPAREnhancementBusinessentitygrpmd : object, System.ComponentModel.INotifyPropertyChanged
      {
          private Businessentitygrp[] businessentitygrpField;

          [System.Xml.Serialization.XmlElementAttribute("Business-entity-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
          public Businessentitygrp[] Businessentitygrp
          {
              get
              {
                  return this.businessentitygrpField;
              }
              set
              {
                  this.businessentitygrpField = value;
                  this.RaisePropertyChanged("Businessentitygrp");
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
