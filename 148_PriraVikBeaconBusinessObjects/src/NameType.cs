using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Explicit values 10 and 20; Description supplies the display label.
    /// </summary>
    public enum NameType
    {
        [Description("Recipient Name")] Contact = 10,
        [Description("Recipient Company")] Company = 20,
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        HouseAccount = 30,
    }
}
