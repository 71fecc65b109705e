namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// The legacy express freight rating defaults.
    /// </summary>
    public class MIBEVIO_ExpressFreightSettings : BaseModel
    {
        public bool RateExpressFreight_DefaultResidential { get; set; }
        public bool RateExpressFreight_DefaultLANNEVEL { get; set; }
    }
}
