/*
 * String constants for integration input fields: a leading label and the divider text placed
 * before an integration key.
 */
namespace PriraVik.Integration.Business
{
    public static class Constants
    {
        public const string IntegrationFieldStart = "Integration Input Field";
        public const string IntegrationFieldDevider = "   ~   intg key:";
    }
}
