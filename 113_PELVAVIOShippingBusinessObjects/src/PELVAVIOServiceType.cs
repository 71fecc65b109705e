using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// This class represents the service type - a mode of transport and the accompanying mandatory-allowed special service options for the transport mode. For example, "Ground Service" with the "COD" special service code.
    /// </summary>
    [Serializable()]
    public class PELVAVIOServiceType : BaseModel, System.ICloneable
    {
        /// <summary>
        /// class initializer - no required fields, but recommended to create new products use a new guid
        /// </summary>
        public PELVAVIOServiceType()
        {
            Description = "";
            ProductCode = "";
            Division = "";
            _ContentType = Enums.CommodityDocuments.NONE;
            DestinationType = Enums.DestinationType.None;
            // Every new instance gets a fresh GUID. A deserialized instance or a reflection copy
            // then overwrites it with the stored or source value.
            UniqueID = System.Guid.NewGuid().ToString();
            EntityType = Enums.PELVAVIOAccountType.NONE;
        }

        /// <summary>
        /// Two types are equal when product code, division, content type, destination type and
        /// entity type all match. UniqueID and Description are ignored. GetHashCode is not
        /// overridden to match, so equal instances can hash differently.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is PELVAVIOServiceType)
            {
                PELVAVIOServiceType t = (PELVAVIOServiceType)obj;
                if (t.ProductCode == ProductCode && t.Division == Division && ContentType == t.ContentType && DestinationType == t.DestinationType && EntityType == t.EntityType) return true;
            }
           return base.Equals(obj);    
        }

        private string _Description;
        /// <summary>
        /// specifies human-readable description of the mode of transport
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        private string _ProductCode;
        /// <summary>
        /// specifies the PELVAVIO Product Code (1 character)
        /// </summary>
        public string ProductCode
        {
            get { return _ProductCode; }
            set
            {
                _ProductCode = value;
                OnPropertyChanged("ProductCode");
            }
        }

        private string _Division;
        /// <summary>
        /// specifies the PELVAVIO Division (2 characters)
        /// </summary>
        public string Division
        {
            get { return _Division; }
            set
            {
                _Division = value;
                OnPropertyChanged("Division");
            }
        }

        private PELVAVIO.Shipping.BusinessObjects.Enums.CommodityDocuments _ContentType;
        /// <summary>
        /// Specifies the Commodity Documents required
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.Enums.CommodityDocuments ContentType
        {
            get { return _ContentType; }
            set
            {
                _ContentType = value;
                OnPropertyChanged("ContentType");
            }
        }

        private PELVAVIO.Shipping.BusinessObjects.Enums.DestinationType _DestinationType;
        /// <summary>
        /// Specifies the Destination type
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.Enums.DestinationType DestinationType
        {
            get { return _DestinationType; }
            set
            {
                _DestinationType = value;
                OnPropertyChanged("DestinationType");
            }
        }

        private string _UniqueID;
        /// <summary>
        /// unique identifier for the product/service combination.  PELVAVIO does not specify a GUID - but we recommend using a GUID to ensure that different applications do not identify or use the same ID, as duplication could arise if this ID is assigned on demand for new service types when they are discovered  in a SOAP response message.
        /// </summary>
        public string UniqueID
        {
            get { return _UniqueID; }
            set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }
        private PELVAVIOAccountType _EntityType;

        public PELVAVIOAccountType EntityType
        {
            get { return _EntityType; }
            set
            {
                _EntityType = value;
                OnPropertyChanged("EntityType");
            }
        }

        public string EntityTypeString
        {
            get { return this.EntityType.GetPELVAVIOConversion(); }
        }
        
        private string _LineOfBusiness;

        /// <summary>
        /// This property specifies the logistical category
        /// </summary>
        public string LineOfBusiness
        {
            get { return _LineOfBusiness; }
            set
            {
                _LineOfBusiness = value;
                OnPropertyChanged("LineOfBusiness");
            }
        }

        private string _GroupID;
        /// <summary>
        /// this property specifies the organizational grouping if know, or null;
        /// </summary>
        public string GroupID
        {
            get { return _GroupID; }
            set
            {
                _GroupID = value;
                OnPropertyChanged("GroupID");
            }
        }


        private string _SubGroup;
        /// <summary>
        /// this property specifies the organizational sub-grouping of the service, like homeDelivery, or null;
        /// </summary>
        public string SubGroup
        {
            get { return _SubGroup; }
            set
            {
                _SubGroup = value;
                OnPropertyChanged("SubGroup");
            }
        }

        private string _ProductName;
        /// <summary>
        /// This property specifies a product name
        /// </summary>
        public string ProductName
        {
            get { return _ProductName; }
            set
            {
                _ProductName = value;
                OnPropertyChanged("ProductName");
            }
        }


        // these properties have been added as a an option to specify service levels
        public string ServiceCode
        {
            // For example, Division "AB" with ProductCode "C" gives "ABC". A null part adds
            // nothing.
            get { return Division + ProductCode; }
        }

        public string Display
        {
            // For example, ServiceCode "ABC" with Description "Ground" gives "ABC - Ground".
            get { return ServiceCode + " - " + Description; }
        }

        public object Clone()
        {
            return CloneObject();
        }
        /// <summary>
        /// Reflection copy. This keeps the source's UniqueID, because the setter overwrites the
        /// GUID made by the constructor.
        /// </summary>
        public PELVAVIOServiceType CloneObject()
        {
            return (PELVAVIOServiceType)ReflectionCopy.DeepCopy(this);

        }
    }
}
