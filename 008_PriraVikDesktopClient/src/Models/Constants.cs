/*
 * Holds string settings shared across the desktop shell: its module name, the caption, screen
 * name, message and download address for a .NET version-check popup, and registry key paths, value
 * names, browser executable names and ProgID fragments. The fields are static but not readonly, so
 * any code can reassign them at runtime.
 */
namespace PriraVik.Desktop.Client.Models
{
    public static class Constants
    {
        public static string ModuleName = "Shell";
        public static string CheckNETVersionPopupViewModelCaption = "Check .NET Framework Version";
        public static string CheckNETVersionPopupViewModelScreenName = "CheckNETVersion";
        public static string DownloadNET48URL = "https://dotnet.microsoft.com/en-us/download/dotnet-framework/thank-you/net48-web-installer";
        /// <summary>
        /// The embedded \n splits the message across two lines.
        /// </summary>
        public static string DownloadNET48SuggestionMessage = "Microsoft .NET 4.8 Framework will be required for Toolbox in the future. \nPlease download and install or update your system with this version.";
        /// <summary>
        /// Read relative to HKEY_LOCAL_MACHINE; the Release value under this key records the
        /// installed .NET Framework 4.x build.
        /// </summary>
        public static string NETVersionRegistrySubKey =  @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";
        public static string RegistrySubKeyRelease = "Release";
        /// <summary>
        /// A per-user key whose Progid value names the handler chosen for http links.
        /// </summary>
        public static string BrowserRegistrySubKey = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";
        public static string IEBrowserEXE = @"iexplore.exe";
        public static string ChromeBrowserEXE = "chrome.exe";
        public static string MSEdgeBrowserEXE = @"msedge.exe";
        public static string FirefoxBrowserEXE = @"firefox.exe";
        public static string SafariBrowserEXE = @"safari.exe";
        public static string OperaBrowserEXE = @"opera.exe";
        public static string RegistrySubKeyProgID = "Progid";
        public static string ChromeProgID = "chrome";
        public static string MSEdgeProgID = "edge";
        public static string FirefoxProgID = "firefox";
        public static string SafariProgID = "safari";
        public static string OperaProgID = "opera";

    }
}
