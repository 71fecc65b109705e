/*
 * Constant settings name string for the repository downloader module.
 */
using System.Security.Cryptography;


namespace RepositoryDownloader.Models
{
    public static class SettingsName
    {
        public const string Name = "Module Repository Downloader";
       
    }
    
}
