  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.priravik.com/masterlist")]
      public class LPAREnhancementShipmentdeliverygroup : object, System.ComponentModel.INotifyPropertyChanged
      {
          private Shipmentdeliverygrp[] shipmentdeliverygrpField;

          [System.Xml.Serialization.XmlElementAttribute("Shipment-delivery-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
          public Shipmentdeliverygrp[] Shipmentdeliverygrp
          {
              get
              {
                  return this.shipmentdeliverygrpField;
              }
              set
              {
                  this.shipmentdeliverygrpField = value;
                  this.RaisePropertyChanged("Shipmentdeliverygrp");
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
