  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Business-entity-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
      public class Businessentitygrp : object, System.ComponentModel.INotifyPropertyChanged
      {
          private string entitytypecdField;

          private string nameField;

          private string addressdescField;

          private string addladdressdescField;

          private string locationcdField;

          private string adminloccodeField;

          private string citynameField;

          private string stateprovincecdField;

          private string postalcdField;

          private string countrycdField;

          private string phonenumberField;

          private string gmtoffsetField;

          private string addresscorrectionflagField;

          private string firstunsuccessfuldeliveryattempttimestampField;

          private string companynameField;

          private string iatacdField;

          private string dropboxnbrField;

          private string dropchannelcdField;

          [System.Xml.Serialization.XmlElementAttribute("entity-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string entitytypecd
          {
              get
              {
                  return this.entitytypecdField;
              }
              set
              {
                  this.entitytypecdField = value;
                  this.RaisePropertyChanged("entitytypecd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string name
          {
              get
              {
                  return this.nameField;
              }
              set
              {
                  this.nameField = value;
                  this.RaisePropertyChanged("name");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("address-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string addressdesc
          {
              get
              {
                  return this.addressdescField;
              }
              set
              {
                  this.addressdescField = value;
                  this.RaisePropertyChanged("addressdesc");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("addl-address-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string addladdressdesc
          {
              get
              {
                  return this.addladdressdescField;
              }
              set
              {
                  this.addladdressdescField = value;
                  this.RaisePropertyChanged("addladdressdesc");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("location-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string locationcd
          {
              get
              {
                  return this.locationcdField;
              }
              set
              {
                  this.locationcdField = value;
                  this.RaisePropertyChanged("locationcd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("admin-loc-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string adminloccode
          {
              get
              {
                  return this.adminloccodeField;
              }
              set
              {
                  this.adminloccodeField = value;
                  this.RaisePropertyChanged("adminloccode");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string cityname
          {
              get
              {
                  return this.citynameField;
              }
              set
              {
                  this.citynameField = value;
                  this.RaisePropertyChanged("cityname");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("state-province-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string stateprovincecd
          {
              get
              {
                  return this.stateprovincecdField;
              }
              set
              {
                  this.stateprovincecdField = value;
                  this.RaisePropertyChanged("stateprovincecd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("postal-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string postalcd
          {
              get
              {
                  return this.postalcdField;
              }
              set
              {
                  this.postalcdField = value;
                  this.RaisePropertyChanged("postalcd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("country-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string countrycd
          {
              get
              {
                  return this.countrycdField;
              }
              set
              {
                  this.countrycdField = value;
                  this.RaisePropertyChanged("countrycd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("phone-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string phonenumber
          {
              get
              {
                  return this.phonenumberField;
              }
              set
              {
                  this.phonenumberField = value;
                  this.RaisePropertyChanged("phonenumber");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("gmt-offset", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string gmtoffset
          {
              get
              {
                  return this.gmtoffsetField;
              }
              set
              {
                  this.gmtoffsetField = value;
                  this.RaisePropertyChanged("gmtoffset");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("address-correction-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string addresscorrectionflag
          {
              get
              {
                  return this.addresscorrectionflagField;
              }
              set
              {
                  this.addresscorrectionflagField = value;
                  this.RaisePropertyChanged("addresscorrectionflag");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string firstunsuccessfuldeliveryattempttimestamp
          {
              get
              {
                  return this.firstunsuccessfuldeliveryattempttimestampField;
              }
              set
              {
                  this.firstunsuccessfuldeliveryattempttimestampField = value;
                  this.RaisePropertyChanged("firstunsuccessfuldeliveryattempttimestamp");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("company-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string companyname
          {
              get
              {
                  return this.companynameField;
              }
              set
              {
                  this.companynameField = value;
                  this.RaisePropertyChanged("companyname");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("iata-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string iatacd
          {
              get
              {
                  return this.iatacdField;
              }
              set
              {
                  this.iatacdField = value;
                  this.RaisePropertyChanged("iatacd");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("dropbox-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string dropboxnbr
          {
              get
              {
                  return this.dropboxnbrField;
              }
              set
              {
                  this.dropboxnbrField = value;
                  this.RaisePropertyChanged("dropboxnbr");
              }
          }

          [System.Xml.Serialization.XmlElementAttribute("drop-channel-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
          public string dropchannelcd
          {
              get
              {
                  return this.dropchannelcdField;
              }
              set
              {
                  this.dropchannelcdField = value;
                  this.RaisePropertyChanged("dropchannelcd");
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
