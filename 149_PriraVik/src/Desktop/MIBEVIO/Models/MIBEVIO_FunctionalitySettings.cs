namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// The legacy install's screen choices: its default screen and which rating screens it showed.
    /// </summary>
    public class MIBEVIO_FunctionalitySettings : BaseModel
    {
        public string DefaultScreen { get; set; } = string.Empty;
        public bool screens_Rating { get; set; }
        public bool screens_RatingPackage { get; set; }
        public bool screens_RatingExpressFreight { get; set; }
        public bool screens_RatingTransitTime { get; set; }
        public bool screens_RatingPriraVikFreight { get; set; }
    }
}
