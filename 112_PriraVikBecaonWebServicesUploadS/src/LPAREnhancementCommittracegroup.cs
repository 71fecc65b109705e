  namespace PriraVik.Becaon.WebServices.UploadScan
  {
      [System.Serializable()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.ComponentModel.DesignerCategoryAttribute("code")]
      [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.priravik.com/masterlist")]
      public class LPAREnhancementCommittracegroup : object, System.ComponentModel.INotifyPropertyChanged
      {
          private Committracegrp[] committracegrpField;

          [System.Xml.Serialization.XmlElementAttribute("Commit-trace-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
          public Committracegrp[] Committracegrp
          {
              get
              {
                  return this.committracegrpField;
              }
              set
              {
                  this.committracegrpField = value;
                  this.RaisePropertyChanged("Committracegrp");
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
