/*
 * Holds one shipment notification record as string fields and writes it out as a single
 * comma-separated line. Every property setter passes the incoming value through LimitTo with a
 * per-field number before storing it, and the getters return the stored value unchanged. ToString
 * emits the 38 fields in declaration order. It wraps most of them in double quotes through
 * AddQuotes and leaves six mail-address and key fields bare. The line ends with
 * Environment.NewLine, so rows from several instances can be appended straight into one file.
 */
using Unity;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.EDI.Extensions;

namespace PELVAVIO.Shipping.EDI.Models
{
    public class ASN
    {
        /// <summary>
        /// Every backing field starts as an empty string, so a record whose properties are never
        /// set still produces a full row: bare fields come out empty and quoted ones as two quote
        /// characters.
        /// </summary>
        string subscriberKey = "";
        string emailAddress = "";
        string fNAME = "";
        string lNAME = "";
        string cONS_NO = "";
        string fROM_COMPANY = "";
        string fROM_STREET = "";
        string fROM_CITY = "";
        string fROM_COUNTRY = "";
        string fROM_POSTCODE = "";
        string tO_COMPANY = "";
        string tO_STREET = "";
        string tO_CITY = "";
        string tO_COUNTRY = "";
        string tO_POSTCODE = "";
        string tO_EMAIL = "";
        string tO_TEL = "";
        string cOLLECTION_DATE = "";
        string cOUNTRY_LANG = "";
        string sHIPMENT_REFERENCE = "";
        string dESCRIPTION = "";
        string dYNAMIC_LINK = "";
        string lOCALE = "";
        string dELIVERY_DATE = "";
        string gOODS_TYPE = "";
        string wEIGHT = "";
        string pRICE_EX = "";
        string pRICE_INC = "";
        string iNTERNATIONAL = "";
        string fROM_EMAIL = "";
        string fROM_TEL = "";
        string bOOKING_NO = "";
        string cONS_KEY = "";
        string wINDOW = "";
        string cONTACT_NAME = "";
        string cCAddress = "";
        string bCCAddress = "";
        string sEND_DATE = "";

        /// <summary>
        /// The number passed to LimitTo differs by field. SubscriberKey, EmailAddress, FROM_EMAIL,
        /// CCAddress and BCCAddress get 254, while TO_EMAIL gets 250. Names, consignment and
        /// booking numbers, weights, prices and similar short fields get 50, and address blocks and
        /// the remaining text fields get 250.
        /// </summary>
        public string SubscriberKey { get { return subscriberKey; } set { subscriberKey = value.LimitTo(254); } }
        public string EmailAddress { get { return emailAddress; } set { emailAddress = value.LimitTo(254); } }
        public string FNAME { get { return fNAME; } set { fNAME = value.LimitTo(50); } }
        public string LNAME { get { return lNAME; } set { lNAME = value.LimitTo(50); } }
        public string CONS_NO { get { return cONS_NO; } set { cONS_NO = value.LimitTo(50); } }
        public string FROM_COMPANY { get { return fROM_COMPANY; } set { fROM_COMPANY = value.LimitTo(250); } }
        public string FROM_STREET { get { return fROM_STREET; } set { fROM_STREET = value.LimitTo(250); } }
        public string FROM_CITY { get { return fROM_CITY; } set { fROM_CITY = value.LimitTo(250); } }
        public string FROM_COUNTRY { get { return fROM_COUNTRY; } set { fROM_COUNTRY = value.LimitTo(250); } }
        public string FROM_POSTCODE { get { return fROM_POSTCODE; } set { fROM_POSTCODE = value.LimitTo(250); } }
        public string TO_COMPANY { get { return tO_COMPANY; } set { tO_COMPANY = value.LimitTo(250); } }
        public string TO_STREET { get { return tO_STREET; } set { tO_STREET = value.LimitTo(250); } }
        public string TO_CITY { get { return tO_CITY; } set { tO_CITY = value.LimitTo(250); } }
        public string TO_COUNTRY { get { return tO_COUNTRY; } set { tO_COUNTRY = value.LimitTo(250); } }
        public string TO_POSTCODE { get { return tO_POSTCODE; } set { tO_POSTCODE = value.LimitTo(250); } }
        public string TO_EMAIL { get { return tO_EMAIL; } set { tO_EMAIL = value.LimitTo(250); } }
        public string TO_TEL { get { return tO_TEL; } set { tO_TEL = value.LimitTo(250); } }
        public string COLLECTION_DATE { get { return cOLLECTION_DATE; } set { cOLLECTION_DATE = value.LimitTo(250); } }
        public string COUNTRY_LANG { get { return cOUNTRY_LANG; } set { cOUNTRY_LANG = value.LimitTo(250); } }
        public string SHIPMENT_REFERENCE { get { return sHIPMENT_REFERENCE; } set { sHIPMENT_REFERENCE = value.LimitTo(250); } }
        /// <summary>
        /// DESCRIPTION gets the largest number, 500, and LOCALE the smallest, 10. ToString applies
        /// no length handling of its own, so these setter calls are the only place lengths are
        /// controlled.
        /// </summary>
        public string DESCRIPTION { get { return dESCRIPTION; } set { dESCRIPTION = value.LimitTo(500); } }
        public string DYNAMIC_LINK { get { return dYNAMIC_LINK; } set { dYNAMIC_LINK = value.LimitTo(250); } }
        public string LOCALE { get { return lOCALE; } set { lOCALE = value.LimitTo(10); } }
        public string DELIVERY_DATE { get { return dELIVERY_DATE; } set { dELIVERY_DATE = value.LimitTo(50); } }
        public string GOODS_TYPE { get { return gOODS_TYPE; } set { gOODS_TYPE = value.LimitTo(50); } }
        public string WEIGHT { get { return wEIGHT; } set { wEIGHT = value.LimitTo(50); } }
        public string PRICE_EX { get { return pRICE_EX; } set { pRICE_EX = value.LimitTo(50); } }
        public string PRICE_INC { get { return pRICE_INC; } set { pRICE_INC = value.LimitTo(50); } }
        public string INTERNATIONAL { get { return iNTERNATIONAL; } set { iNTERNATIONAL = value.LimitTo(50); } }
        public string FROM_EMAIL { get { return fROM_EMAIL; } set { fROM_EMAIL = value.LimitTo(254); } }
        public string FROM_TEL { get { return fROM_TEL; } set { fROM_TEL = value.LimitTo(50); } }
        public string BOOKING_NO { get { return bOOKING_NO; } set { bOOKING_NO = value.LimitTo(50); } }
        public string CONS_KEY { get { return cONS_KEY; } set { cONS_KEY = value.LimitTo(250); } }
        public string WINDOW { get { return wINDOW; } set { wINDOW = value.LimitTo(50); } }
        public string CONTACT_NAME { get { return cONTACT_NAME; } set { cONTACT_NAME = value.LimitTo(250); } }
        public string CCAddress { get { return cCAddress; } set { cCAddress = value.LimitTo(254); } }
        public string BCCAddress { get { return bCCAddress; } set { bCCAddress = value.LimitTo(254); } }
        public string SEND_DATE { get { return sEND_DATE; } set { sEND_DATE = value.LimitTo(250); } }

        /// <summary>
        /// Turns a value into a quoted CSV field: it trims surrounding whitespace, doubles each
        /// embedded double quote and wraps the result in quotes. For example, the input '  Box "A"
        /// ' becomes "Box ""A""", so a comma or quote inside the value stays within one column.
        /// </summary>
        private string AddQuotes(string s)
        {
            return "\"" + s.Trim().Replace("\"", "\"\"") + "\"";
        }
        /// <summary>
        /// Builds the row by appending each field after a comma, so the result always has 38
        /// columns whichever values are empty. The order of these lines is the file layout:
        /// inserting or moving one shifts every later column for whoever reads the file.
        /// </summary>
        public override string ToString()
        {
            // SubscriberKey and EmailAddress are written exactly as stored, with no trimming or
            // quoting, unlike the name and address fields that follow.
            string retVal = subscriberKey;
            retVal += "," + emailAddress;
            retVal += "," + AddQuotes(fNAME);
            retVal += "," + AddQuotes(lNAME);
            retVal += "," + AddQuotes(cONS_NO);
            retVal += "," + AddQuotes(fROM_COMPANY);
            retVal += "," + AddQuotes(fROM_STREET);
            retVal += "," + AddQuotes(fROM_CITY);
            retVal += "," + AddQuotes(fROM_COUNTRY);
            retVal += "," + AddQuotes(fROM_POSTCODE);
            retVal += "," + AddQuotes(tO_COMPANY);
            retVal += "," + AddQuotes(tO_STREET);
            retVal += "," + AddQuotes(tO_CITY);
            retVal += "," + AddQuotes(tO_COUNTRY);
            retVal += "," + AddQuotes(tO_POSTCODE);
            // The recipient e-mail is written bare as well, like FROM_EMAIL, CCAddress and
            // BCCAddress further down.
            retVal += "," + tO_EMAIL;
            retVal += "," + AddQuotes(tO_TEL);
            retVal += "," + AddQuotes(cOLLECTION_DATE);
            retVal += "," + AddQuotes(cOUNTRY_LANG);
            retVal += "," + AddQuotes(sHIPMENT_REFERENCE);
            retVal += "," + AddQuotes(dESCRIPTION);
            retVal += "," + AddQuotes(dYNAMIC_LINK);
            retVal += "," + AddQuotes(lOCALE);
            retVal += "," + AddQuotes(dELIVERY_DATE);
            retVal += "," + AddQuotes(gOODS_TYPE);
            retVal += "," + AddQuotes(wEIGHT);
            retVal += "," + AddQuotes(pRICE_EX);
            retVal += "," + AddQuotes(pRICE_INC);
            retVal += "," + AddQuotes(iNTERNATIONAL);
            retVal += "," + fROM_EMAIL;
            retVal += "," + AddQuotes(fROM_TEL);
            retVal += "," + AddQuotes(bOOKING_NO);
            retVal += "," + AddQuotes(cONS_KEY);
            retVal += "," + AddQuotes(wINDOW);
            retVal += "," + AddQuotes(cONTACT_NAME);
            retVal += "," + cCAddress;
            retVal += "," + bCCAddress;
            retVal += "," + AddQuotes(sEND_DATE);
            // The row carries its own line break, so concatenated records each begin on a new line
            // without a separator added by the caller.
            retVal += Environment.NewLine;
            return retVal;
        }
    }
}
