/*
 * Models one shipment to be rated: sender, recipient, up to five boxes, service, package,
 * currency, special services and SmartPost options, plus the rating result. The constructor
 * creates every nested object and sets defaults, so ParseRow can call Parse on each part directly,
 * and a partly parsed row still holds usable values. ParseRow loads one stored row by column name,
 * each column holding a string that the matching part parses. Description attributes give display
 * labels; the value NOTIMPORTABLE marks the properties that have no label.
 */
using System;
using System.ComponentModel;
using System.Data.SqlServerCe;

namespace PriraVik.Desktop.LargeBatch.Models
{
    /// <summary>
    /// Redeclares NetCharge with new so it carries the "Net Charge" label instead of NOTIMPORTABLE;
    /// it is a separate property from the base one, so code holding a RateRequest reference reads
    /// the base NetCharge, which the base constructor fills.
    /// </summary>
    public class RateRequestForExample : RateRequest
    {
        public RateRequestForExample() : base()
        {
            NetCharge = new Charge();
        }
        [Description("Net Charge")]
        public new Charge NetCharge { get; set; }
    }

    [Serializable]
    public class RateRequest
    {
        public RateRequest()
        {
            Sender = new Address();
            Recipient = new Address();
            Box1 = new Box();
            Box2 = new Box();
            Box3 = new Box();
            Box4 = new Box();
            Box5 = new Box();
            Service = PriraVik.BusinessObjects.Shipping.ServiceType.HomeDelivery;
            SpecialService = new SpecialServices();
            OriginalData = "";
            Error = "";
            NetCharge = new Charge();
            SenderID = "";
            SenderAccount = "";
            SmartPost = new SmartPost();
            Currency = PriraVik.BusinessObjects.Shipping.CurrencyOptions.USD;
            PackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.YourPackaging;
            ShipDate = DateTime.Now;
            // Stays -1 until ParseRow reads ImportIndex.
            Index = -1;
        }

        [Description("NOTIMPORTABLE")]
        public bool Rated { get; set; }
        [Description("Error")]
        public string Error { get; set; }
        [Description("NOTIMPORTABLE")]
        public Charge NetCharge { get; set; }
        [Description("NOTIMPORTABLE")]
        public int DatabaseID { get; set; }
        [Description("Sender")]
        public Address Sender { get; set; }
        [Description("Recipient")]
        public Address Recipient { get; set; }
        [Description("Box 1")]
        public Box Box1 { get; set; }
        [Description("Box 2")]
        public Box Box2 { get; set; }
        [Description("Box 3")]
        public Box Box3 { get; set; }
        [Description("Box 4")]
        public Box Box4 { get; set; }
        [Description("Box 5")]
        public Box Box5 { get; set; }
        [Description("Service Type")]
        public PriraVik.BusinessObjects.Shipping.ServiceType Service { get; set; }
        [Description("Special Services")]
        public SpecialServices SpecialService { get; set; }
        [Description("NOTIMPORTABLE")]
        public string OriginalData { get; set; }
        [Description("NOTIMPORTABLE")]
        public string SenderID { get; set; }
        [Description("NOTIMPORTABLE")]
        public string SenderAccount { get; set; }
        public string[] OriginalDataArray
        {
            // Splits again on each call; an empty OriginalData yields one empty element, and a
            // trailing separator yields a trailing empty element.
            get { return OriginalData.Split(new string[] { "⊄⊅" }, StringSplitOptions.None); }
        }
        public DateTime ShipDate { get; set; }
        [Description("Package Type")]
        public PriraVik.BusinessObjects.Shipping.PackageTypes PackageType { get; set; }
        [Description("Currency Type")]
        public PriraVik.BusinessObjects.Shipping.CurrencyOptions Currency { get; set; }
        [Description("SmartPost")]
        public SmartPost SmartPost { get; set; }
        [Description("NOTIMPORTABLE")]
        public int Index { get; set; }

        /// <summary>
        /// One try block covers every column, so the first failure stops the rest: fields read
        /// before it keep their new values, later ones keep their previous values, and Error holds
        /// the exception message, replacing any value already read from the Error column.
        /// </summary>
        public void ParseRow(SqlCeDataReader row)
        {
            string s = "";
            try
            {
                // Convert.ToInt32 throws on an empty or non-numeric ImportIndex, which ends the
                // parse before any box is read.
                Index = Convert.ToInt32(row["ImportIndex"].ToString().Trim());
                Box1.Parse(row["Box1"].ToString().Trim());
                Box2.Parse(row["Box2"].ToString().Trim());
                Box3.Parse(row["Box3"].ToString().Trim());
                Box4.Parse(row["Box4"].ToString().Trim());
                Box5.Parse(row["Box5"].ToString().Trim());
                OriginalData = (row["OriginalData"].ToString().Trim());
                Recipient.Parse(row["Recipient"].ToString().Trim());
                Sender.Parse(row["Sender"].ToString().Trim());
                SenderAccount = (row["SenderAccount"].ToString().Trim());
                SenderID = (row["SenderID"].ToString().Trim());
                SmartPost.Parse(row["SmartPost"].ToString().Trim());
                
                PriraVik.BusinessObjects.Shipping.ServiceType pst = PriraVik.BusinessObjects.Shipping.ServiceType.HomeDelivery;
                // TryParse accepts a member name or a numeric string; its result flag is not
                // checked, so Service takes whatever the out parameter holds afterwards.
                Enum.TryParse<PriraVik.BusinessObjects.Shipping.ServiceType>(row["Service"].ToString().Trim(), out pst);
                Service = pst;
                PriraVik.BusinessObjects.Shipping.PackageTypes pst2 = default(PriraVik.BusinessObjects.Shipping.PackageTypes);
                Enum.TryParse<PriraVik.BusinessObjects.Shipping.PackageTypes>(row["PackageType"].ToString().Trim(), out pst2);
                PackageType = pst2;
                PriraVik.BusinessObjects.Shipping.CurrencyOptions pst3 = PriraVik.BusinessObjects.Shipping.CurrencyOptions.USD;
                Enum.TryParse<PriraVik.BusinessObjects.Shipping.CurrencyOptions>(row["CurrencyType"].ToString().Trim(), out pst3);
                Currency = pst3;

                DateTime dt = DateTime.Now;
                // ShipDate changes only when the text parses; otherwise it keeps its earlier
                // value, which for a new object is the constructor's DateTime.Now.
                if (DateTime.TryParse(row["ShipDate"].ToString().Trim(), out dt))
                {
                    ShipDate = dt;
                }
                SpecialService.Parse(row["SpecialServices"].ToString().Trim());
                Error = row["Error"].ToString().Trim();
                NetCharge.Parse(row["Rates"].ToString().Trim());
                // Convert.ToBoolean accepts "True" or "False" in any letter case; other text
                // throws, and the catch reports it through Error after every other column has been
                // read.
                Rated = Convert.ToBoolean(row["Rated"].ToString().Trim());
            }
            catch (Exception ex)
            {
                s = ex.Message;
                Error = s;
            }
        }
    }
}
