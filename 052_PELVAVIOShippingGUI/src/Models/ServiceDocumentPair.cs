using System;
using System.Text;


namespace PELVAVIO.Shipping.GUI.Models
{
    /// <summary>
    /// Pairs a service type with a content type and keeps a display text that is rebuilt whenever
    /// either one changes. The text comes from localized resources, with the enum name as the
    /// fallback. Equality compares the two enum values, not the text.
    /// </summary>
    public class ServiceDocumentPair : BaseModel
    {
        private BusinessObjects.Enums.ServiceType _ServiceType;
		private BusinessObjects.Enums.CommodityDocuments _ContentType;
        private string _Displaytext;

		public BusinessObjects.Enums.ServiceType ServiceType
        {
            get { return _ServiceType; }
            set
            {
                _ServiceType = value;
                OnPropertyChanged("ServiceType");
                UpdateText();
            }
        }

		public BusinessObjects.Enums.CommodityDocuments ContentType
        {
            get { return _ContentType; }
            set
            {
                _ContentType = value;
                OnPropertyChanged("ContentType");
                UpdateText();
            }
        }

        /// <summary>
        /// The format is the service text followed by the content text in lowercase and in
        /// brackets. With no resource entries, ECONOMY with DOCUMENTS gives "ECONOMY (documents)".
        /// </summary>
        private void UpdateText()
        {
            string ServiceTypeText = GetEnumDescription(ServiceType);
            string ContentTypeString = GetEnumDescription(ContentType);
            Displaytext = ServiceTypeText + " (" + ContentTypeString.ToLower() + ")";
        }

        /// <summary>
        /// Unlike EnumHelper, the key is built from ToString(), and no enum types are remapped to
        /// another prefix. A missing or empty entry, or any exception, falls back to the enum name.
        /// </summary>
        private string GetEnumDescription(Enum e)
        {
            try
            {
                string Key = e.GetType().Name + "_" + e.ToString();
                Type resourceType = typeof(PriraVik.Languages.Resources.Resources);
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager(resourceType.FullName, resourceType.Assembly);
                string v = rm.GetString(Key);
                if (String.IsNullOrEmpty(v))
                    return e.ToString();
                return v.Trim();
            }
            catch (Exception) { return e.ToString(); }
        }
        
        public string Displaytext
        {
            get { return _Displaytext; }
            private set
            {                   
                _Displaytext = value;
                OnPropertyChanged("Displaytext");
            }
        }

        /// <summary>
        /// Returns the cached text, which each constructor fills by setting both parts.
        /// </summary>
        public override string ToString()
        {
            return _Displaytext;
        }

		/// <summary>
		/// Setting ServiceType first builds a text with the default ContentType. That text is then
		/// replaced when ContentType is set.
		/// </summary>
		public ServiceDocumentPair()
        {
			ServiceType = BusinessObjects.Enums.ServiceType.ECONOMY;
			ContentType = BusinessObjects.Enums.CommodityDocuments.DOCUMENTS;
        }

		public ServiceDocumentPair(BusinessObjects.Enums.ServiceType service, BusinessObjects.Enums.CommodityDocuments contents)
        {
            ServiceType = service;
            ContentType = contents;
        }

        /// <summary>
        /// Two pairs are equal when both enum values match, whatever their display text. A non-pair
        /// object falls back to base.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is ServiceDocumentPair)
            {
                ServiceDocumentPair o = (ServiceDocumentPair)obj;
                if (o.ServiceType == ServiceType && o.ContentType == ContentType)
                    return true;
                else
                    return false;
            }
            return base.Equals(obj);
        }
    }
}
