namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// One meter of the legacy install (meters.xml) with its subscriber and billing details. The
    /// Updated*, WebServiceDBID and SuccessfulSubscribe members are filled in by the migration once
    /// the meter is registered with the carrier's web services.
    /// </summary>
    public class MIBEVIO_MetersDB : BaseModel
    {
        public string Meter { get; set; } = string.Empty;
        public bool TestEnviroment { get; set; }
        public string SubscriberLocationId { get; set; } = string.Empty;
        public string SubscriberCompany { get; set; } = string.Empty;
        public string SubscriberContact { get; set; } = string.Empty;
        public string SubscriberAddress1 { get; set; } = string.Empty;
        public string SubscriberPhone { get; set; } = string.Empty;
        public string SubscriberEmail { get; set; } = string.Empty;
        public string BillingAccount { get; set; } = string.Empty;
        public string BillingAddress1 { get; set; } = string.Empty;
        public string BillingAddress2 { get; set; } = string.Empty;
        public string BillingCity { get; set; } = string.Empty;
        public string BillingState { get; set; } = string.Empty;
        public string BillingZip { get; set; } = string.Empty;
        public string BillingCountry { get; set; } = string.Empty;
        public string LTLAccount { get; set; } = string.Empty;
        public string UpdatedKey { get; set; } = string.Empty;
        public string UpdatedPassword { get; set; } = string.Empty;
        public int WebServiceDBID { get; set; }
        public bool SuccessfulSubscribe { get; set; }
    }
}
