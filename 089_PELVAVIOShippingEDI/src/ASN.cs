using System;
using System.Linq;
using PELVAVIO.Shipping.EDI.Extensions;
using System.Runtime.Serialization;

namespace PELVAVIO.Shipping.EDI
{
	[DataContract]
  public class ASN:EDILine
	{
        [DataMember]
        public string SubscriberKey = ""; //a unique id for each customer. Can be used to update profiles.

        //The rest of the content must be in the following order and must be present in the row. 
        //They can also be empty or they can contain the defaults below based on ASN settings;

        [DataMember]
        public string EmailAddress = ""; // REQUIRED (not subscriberkey)
        [DataMember]
        public string FNAME = ""; // 40 max no spaces
        [DataMember]
        public string LNAME = ""; // 80 max
        [DataMember]
        public string FROM_COMPANY = ""; // 128
        [DataMember]
        public string FROM_STREET = ""; // 80
        [DataMember]
        public string FROM_CITY = ""; // 40
        [DataMember]
        public string FROM_COUNTRY = ""; // 40
        [DataMember]
        public string FROM_POSTCODE = ""; // 30
        [DataMember]
        public string TO_COMPANY = ""; // 128
        [DataMember]
        public string TO_STREET = ""; // 80
        [DataMember]
        public string TO_CITY = ""; // 40
        [DataMember]
        public string TO_COUNTRY = ""; // 40
        [DataMember]
        public string TO_POSTCODE = "";
        [DataMember]
        public string TO_EMAIL = "";
        [DataMember]
        public string TO_TEL = "";
        [DataMember]
        public string COLLECTION_DATE = ""; // 30 yyyy-MM-DD
        [DataMember]
        public string COUNTRY_LANG = ""; 	// default from settings, 64
        [DataMember]
        public string SHIPMENT_REFERENCE = ""; // 255
        [DataMember]
        public string DESCRIPTION = ""; // 255
        [DataMember]
        public string DYNAMIC_LINK = "";
        [DataMember]
        public string LOCALE = "";  // de-DE, default from settings, 40 
        [DataMember]
        public string DELIVERY_DATE = ""; // yyyy-MM-DD
        [DataMember]
        public string GOODS_TYPE = "";
        [DataMember]
        public string WEIGHT = "";
        [DataMember]
        public string CONS_NO = "";
        [DataMember]
        public string PRICE_EX = "";
        [DataMember]
        public string PRICE_INC = "";
        [DataMember]
        public string INTERNATIONAL = "";
        [DataMember]
        public string FROM_EMAIL = "";
        [DataMember]
        public string FROM_TEL = "";
        [DataMember]
        public string BOOKING_NO = "";
        [DataMember]
        public string CONS_KEY = ""; // the tracking url
        [DataMember]
        public string CONTACT_NAME = "";
        [DataMember]
        public string WINDOW = "";
        [DataMember]
        public string CCAddress = "";
        [DataMember]
        public string BCCAddress = "";
        [DataMember]
        public string SEND_DATE = ""; 

		public override string ToString()
		{
			// Joins the fields in the same order as the Header column list. Values containing a comma,
			// quote or line break are enclosed in quotes, with inner quotes doubled.
			string line = Csv(SubscriberKey) + "," + Csv(EmailAddress)
				+ "," + Csv(FNAME) + "," + Csv(LNAME) + "," + Csv(CONS_NO) + "," + Csv(FROM_COMPANY) + "," + Csv(FROM_STREET)
				+ "," + Csv(FROM_CITY) + "," + Csv(FROM_COUNTRY) + "," + Csv(FROM_POSTCODE) + "," + Csv(TO_COMPANY)
				+ "," + Csv(TO_STREET) + "," + Csv(TO_CITY) + "," + Csv(TO_COUNTRY) + "," + Csv(TO_POSTCODE) + "," + Csv(TO_EMAIL)
				+ "," + Csv(TO_TEL) + "," + Csv(COLLECTION_DATE) + "," + Csv(COUNTRY_LANG) + "," + Csv(SHIPMENT_REFERENCE)
				+ "," + Csv(DESCRIPTION) + "," + Csv(DYNAMIC_LINK) + "," + Csv(LOCALE) + "," + Csv(DELIVERY_DATE)
				+ "," + Csv(GOODS_TYPE) + "," + Csv(WEIGHT) + "," + Csv(PRICE_EX) + "," + Csv(PRICE_INC) + "," + Csv(INTERNATIONAL)
				+ "," + Csv(FROM_EMAIL) + "," + Csv(FROM_TEL) + "," + Csv(BOOKING_NO) + "," + Csv(CONS_KEY) + "," + Csv(WINDOW)
				+ "," + Csv(CONTACT_NAME) + "," + Csv(CCAddress) + "," + Csv(BCCAddress) + "," + Csv(SEND_DATE) + System.Environment.NewLine;

			return line;


		}

		private static string Csv(string value)
		{
			if (value == null) return "";
			if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return value;
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}
	}
}
