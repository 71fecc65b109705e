namespace PriraVik.Integration.Business.Models
{
    public static class IntegrationQuickHelpConstants
    {
        /// <summary>
        /// This key is compared as text, so it must not change.
        /// </summary>
        public const string HELP_FILE_GUID = "LINK_955D-94FCD2C934A8";
    }
}
