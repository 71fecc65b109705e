using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// These are plain sequential codes, not bits. Here 5 means Simple_And_Detailed, while
    /// RatingType 5 is Simple plus Time in Transit.
    /// </summary>
    public enum RatingTypeVisibilityType
    {
        [Description("All")]
        ALL = 1,
        [Description("Simple")]
        Simple_Only = 2,
        [Description("Detailed")]
        Detailed_Only = 3,
        [Description("Time in Transit")]
        Time_In_TransitOnly = 4,
        [Description("Simple and Detailed")]
        Simple_And_Detailed = 5,
        [Description("Simple and Time in Transit")]
        Simple_And_TimeInTransit = 6,
        [Description("Detailed and Time in Tranist")]
        Detailed_And_TimeInTransit = 7
    }
}
