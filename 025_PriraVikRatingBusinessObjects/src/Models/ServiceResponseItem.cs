using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// One quoted service of a freight spot quote reply (LORLEBEXRateReply): the option, its rate,
    /// service level and liability, as the spot quote screen (021) shows and copies them.
    /// </summary>
    public class ServiceResponseItem : BaseModel
    {
        [Description("Option Type")]
        public string OptionType { get; set; }

        [Description("Rate")]
        public decimal Rate { get; set; }

        [Description("Service Level")]
        public string ServiceLevel { get; set; }

        [Description("Liability")]
        public string Liability { get; set; }
    }
}
