/*
 * Maps express-service response XML onto objects for XmlSerializer, with every setter raising
 * change notifications. ConsignmentBatch is the document root: it holds host and image-location
 * strings plus repeated CONSIGNMENT children. ConsignmentBase supplies the CONREF and CONNUMBER
 * pair, which ConsignmentCreateShipBook extends with booking outcome fields. Each setter stores
 * the value first and then calls BaseModel's OnPropertyChanged with the property's own name, so
 * listeners read the new value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{


    [System.SerializableAttribute()]
    public class ConsignmentBase:BaseModel
    {       
        private string _ConRef;        
        private string _ConNumber;

        /// <summary>
        /// XmlSerializer calls this public parameterless constructor before it fills properties
        /// from the elements it reads, so removing it breaks deserialization of this type.
        /// </summary>
        public ConsignmentBase()
        {
        }

        [XmlElement("CONREF")]
        public string ConRef
        {
            get { return _ConRef; }
            set {  _ConRef = value; OnPropertyChanged("ConRef"); }
        }
        
        [XmlElement("CONNUMBER")]
        public string ConNumber
        {
            get { return _ConNumber; }
            set { _ConNumber = value; OnPropertyChanged("ConNumber"); }
        }
    }

    [System.SerializableAttribute()]
    public class Article:ArticleBase
    {
        private string _PackageCode;
        private UnitsElement _Weight;
        private string _OriginCountry;
        public Article()
        {
        }
        [XmlElement("PACKAGECODE")]
        public string PackageCode { get { return _PackageCode; } set { _PackageCode = value; OnPropertyChanged("PackageCode"); } }
        [XmlElement("WEIGHT")]
        public UnitsElement Weight { get { return _Weight; } set { _Weight = value; OnPropertyChanged("Weight"); } }
        [XmlElement("ORIGINCOUNTRY")]
        public string OriginCountry { get { return _OriginCountry; } set { _OriginCountry = value; OnPropertyChanged("OriginCountry"); } }

        /// <summary>
        /// Delegates straight to the base comparison, so Article instances compare exactly as
        /// ArticleBase defines.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);            
        }
    }


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("CONSIGNMENTBATCH")]    
    public class ConsignmentBatch:BaseModel
    {        
        private string _BarcodeURL;
        private string _Host;
        private string _ImagesDirectory;
        /// <summary>
        /// Each CONSIGNMENT element maps to one list entry, with no wrapping element around the
        /// entries.
        /// </summary>
        private List<ConsignmentDocument> _Consignment;
        private Error _Error;
        public ConsignmentBatch()
        {
        }
        [XmlElement("BARCODEURL")]
        public string BarcodeURL { get { return _BarcodeURL; } set { _BarcodeURL = value;OnPropertyChanged("BarcodeURL"); } }
        [XmlElement("HOST")]
        public string Host { get { return _Host; } set { _Host = value;OnPropertyChanged("Host"); } }
        [XmlElement("IMAGESDIR")]
        public string ImagesDirectory { get { return _ImagesDirectory; } set { _ImagesDirectory = value;OnPropertyChanged("ImagesDirectory"); } }
        [XmlElement("CONSIGNMENT")]
        public List<ConsignmentDocument> Consignment { get { return _Consignment; } set { _Consignment = value;OnPropertyChanged("Consignment"); } }
        /// <summary>
        /// XmlIgnore keeps the serializer from reading or writing this property, so any value it
        /// holds has to be assigned in code.
        /// </summary>
        [XmlIgnore()]
        public Error Error { get { return _Error; } set { _Error = value;OnPropertyChanged("Error"); } }
    }





    [System.SerializableAttribute()]
    public class ConsignmentCreateShipBook:ConsignmentBase
    {   
        private string _Success;        
        private string _FirstTimeTrader;        
        private string _BookingRef;

        public ConsignmentCreateShipBook()
        {
        }
        /// <summary>
        /// SUCCESS is kept as raw text and nothing here converts it to a boolean, so any check has
        /// to compare the string itself.
        /// </summary>
        [XmlElement("SUCCESS")]
        public string Success { get { return _Success; } set { _Success = value; OnPropertyChanged("Success"); } }
        [XmlElement("FIRSTTIMETRADER")]
        public string FirstTimeTrader { get { return _FirstTimeTrader; } set { _FirstTimeTrader = value; OnPropertyChanged("FirstTimeTrader"); } }
        [XmlElement("BOOKINGREF")]
        public string BookingRef { get { return _BookingRef; } set { _BookingRef = value; OnPropertyChanged("BookingRef"); } }
    }


}
