/*
 * Holds one address-verification row: the input address fields inherited from BatchAddressItem
 * plus the verified "Returned_" values, the check status and the raw source row text. An instance
 * is built empty, copied from an input item, or filled from a database reader through ParseRow.
 * Every constructor runs Init first, so fields that are not copied or read keep their placeholder
 * values: "Unchecked" text, -1 indexes and the Unavailable enum values.
 */
using PriraVik.BusinessObjects;
using System;
using System.ComponentModel;
using System.Data.SqlServerCe;
using PriraVik.LargeBatch.BusinessObjects;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class BatchAVReply : BatchAddressItem
    {

        /// <summary>
        /// Two-character separator that OriginalDataArray uses to split OriginalData into cells.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        string CellDevider = "⊄⊅";

        public BatchAVReply() { Init(); }

        /// <summary>
        /// Init runs before the copy, so Checked, Error, Message and every Returned_ value keep
        /// their defaults. Only the thirteen input address fields come from the source item. A null
        /// source throws a NullReferenceException at the first read.
        /// </summary>
        public BatchAVReply(BatchAddressItem i)
        {
            Init();
            Address1 = i.Address1;
            Address2 = i.Address2;
            City = i.City;
            Company = i.Company;
            Contact = i.Contact;
            Country = i.Country;
            DatabaseIndex = i.DatabaseIndex;
            ID = i.ID;
            LocationNumber = i.LocationNumber;
            PostalCode = i.PostalCode;
            Residential = i.Residential;
            RowIndex = i.RowIndex;
            State = i.State;
        }

        /// <summary>
        /// The -1 values mark an item with no database row or sheet row yet. Returned_country
        /// starts as "US", while the other verified text fields start as "Unchecked". OriginalData
        /// is not set here, so it stays null until ParseRow or a caller assigns it.
        /// </summary>
        void Init()
        {
            Checked = false;
            DatabaseID = -1;
            Error = false;
            Address1 = "";
            Address2 = "";
            City = "";
            Company = "";
            Contact = "";
            Country = "";
            DatabaseIndex = -1;
            ID = "";
            LocationNumber = "";
            PostalCode = "";
            Residential = false;
            RowIndex = -1;
            State = "";
            Message = "Unchecked";

            Returned_deliveryPointValidation = DeliveryPointValidation.Unavailable;
            Returned_address1 = "Unchecked";
            Returned_address2 = "Unchecked";
            Returned_zip = "Unchecked";
            Returned_country = "US";
            Returned_state = "xxxx";
            Returned_city = "Unchecked";
            Returned_residentialStatus = ResidentialType.Unavailable;
        }

        [Description("Address Checked")]
        public bool Checked { get; set; }
        [Description("NOTIMPORTABLE")]
        public int DatabaseID
        { get; set; }
        [Description("Error")]
        public bool Error { get; set; }
        [Description("Message")]
        public string Message
        {
            get;
            set;
        }
        [Description("NOTIMPORTABLE")]
        public DeliveryPointValidation Returned_deliveryPointValidation
        {
            get;
            set;
        }
        [Description("Verified Postal Code")]
        public string Returned_zip
        {
            get;
            set;
        }
        [Description("Verified Country")]
        public string Returned_country
        {
            get;
            set;
        }
        [Description("Verified State/Prov.")]
        public string Returned_state
        {
            get;
            set;
        }
        [Description("Verified City")]
        public string Returned_city
        {
            get;
            set;
        }
        [Description("Verified Address 2")]
        public string Returned_address2
        {
            get;
            set;
        }
        [Description("Verified Address 1")]
        public string Returned_address1
        {
            get;
            set;
        }
        [Description("Verified Residential Status")]
        public ResidentialType Returned_residentialStatus
        {
            get;
            set;
        }

        [Description("NOTIMPORTABLE")]
        public string OriginalData { get; set; }
        /// <summary>
        /// The text is split again on every read. StringSplitOptions.None keeps empty cells, so
        /// "a⊄⊅⊄⊅b" gives ["a", "", "b"]. Reading this while OriginalData is null throws a
        /// NullReferenceException.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string[] OriginalDataArray { get { return OriginalData.Split(new string[] { CellDevider }, System.StringSplitOptions.None); } }

        /// <summary>
        /// Reads columns by name and trims each value. Convert.ToBoolean accepts only "True" or
        /// "False" text, in any case, and Convert.ToInt32 needs digits; any other text throws a
        /// FormatException. The "ID" column feeds both DatabaseID and DatabaseIndex, and "RowIndex"
        /// feeds ID, LocationNumber and RowIndex. PostalCode and State are read from the corrected
        /// columns, so after parsing the input fields hold the verified values. Contact is always
        /// cleared.
        /// </summary>
        public void ParseRow(SqlCeDataReader row)
        {
            Address1 = row["Address1"].ToString().Trim();
            Address2 = row["Address2"].ToString().Trim();
            Checked = Convert.ToBoolean(row["Checked"].ToString().Trim());
            City = row["City"].ToString().Trim();
            Company = row["Company"].ToString().Trim();
            Contact = "";
            Country = row["Country"].ToString().Trim();
            DatabaseID = Convert.ToInt32(row["ID"].ToString().Trim());
            DatabaseIndex = Convert.ToInt32(row["ID"].ToString().Trim());
            Error = Convert.ToBoolean(row["Error"].ToString().Trim());
            ID = row["RowIndex"].ToString().Trim();
            LocationNumber = row["RowIndex"].ToString().Trim();
            Message = row["Message"].ToString().Trim();
            PostalCode = row["CorrectedPostal"].ToString().Trim();
            Residential = Convert.ToBoolean(row["Res"].ToString().Trim());

            Returned_address1 = row["CorrectedAddress1"].ToString().Trim();
            Returned_address2 = row["CorrectedAddress2"].ToString().Trim();
            Returned_city = row["CorrectedCity"].ToString().Trim();
            Returned_country = row["CorrectedCountry"].ToString().Trim();
            Returned_state = row["CorrectedState"].ToString().Trim();
            Returned_zip = row["CorrectedPostal"].ToString().Trim();



            RowIndex = Convert.ToInt32(row["RowIndex"].ToString().Trim());
            State = row["CorrectedState"].ToString().Trim();
            OriginalData = row["OriginalData"].ToString().Trim();

            // When TryParse fails it sets the out value to the enum's zero value, not the
            // Unavailable value assigned above. It also accepts numeric text such as "2".
            DeliveryPointValidation dpvTemp = DeliveryPointValidation.Unavailable;
            Enum.TryParse(row["DeliveryPoint"].ToString().Trim(), out dpvTemp);
            Returned_deliveryPointValidation = dpvTemp;

            ResidentialType resTemp = ResidentialType.Unavailable;
            Enum.TryParse(row["CorrectedResidential"].ToString().Trim(), out resTemp);
            Returned_residentialStatus = resTemp;

        }


    }
}
