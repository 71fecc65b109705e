/*
 * Holds two fixed identifier strings as constants; instances carry no state.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public class IntegrationConstants
    {
        public const string RatingGUID = "RatingCreate-46D4-BB38-415EFC6D4828";
        public const string RatingGroupingGUID = "RatingGroup-4380-94A2-F20C9CC6B716";

        public IntegrationConstants()
        {
        }
    }
}
