/*
 * Holds a help identifier GUID and the message text for when the Integration Wizard help file is
 * not yet downloaded.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class Help
    {
        public const string HELP_ID = "A82DE87A-3B1E-4611-8DEE-5D6CC1188E24";
        public const string MissngHelpString = "The help file for the Integration Wizard is currently not downloaded.  Please try again later.";
    }
}
