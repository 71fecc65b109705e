namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// The legacy rate display choices.
    /// </summary>
    public class MIBEVIO_DisplayRateSettings : BaseModel
    {
        public bool RatePackage_DisplayNetRate { get; set; }
        public bool RatePackage_DisplayListRate { get; set; }
        public bool Rate_DisableToolTips { get; set; }
        public bool RatePackage_PrintReferenceWithQuote { get; set; }
    }
}
