/*
 * Holds the region names that views and navigation share. The popup and configuration values
 * differ from their field names, so refer to the fields rather than typing the text.
 */
namespace PriraVik.Client.Infrastructure 
{
    public class RegionNames
    {
        public RegionNames()
        {
        }

        public static string ToolbarRegion = "ToolbarRegion";
        public static string ContentRegion = "ContentRegion";

        public static string PopupRegion = "PopupContentRegion";
        public static string FileMenuRegion = "FileMenuRegion";
        public static string ConfigurationMenuRegion = "ConfigureMenuRegion";
        public static string TopMostPopupRegion = "TopMostPopupContentRegion";
    }
}
