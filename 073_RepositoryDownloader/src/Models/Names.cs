/*
 * Holds the module's display name and its security identifiers: a fixed GUID string and a menu key
 * description. Reading Menu builds a new SecuredKeyDescription each time, so callers never share
 * one instance.
 */
using System.Security.Cryptography;

using PriraVik.Client.Infrastructure.Security;
namespace RepositoryDownloader.Models
{
    public class ModuleName
    {
        public const string Name = "Repository Downloader";
    }

    public class Security
    {
        public const string GUID = "750faa60-d14a-4b9e-a495-644646471453";
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "RepositoryDownloader_ca2ae127-4ecd-4544-929e-7e99bd5abe31",
                    Name = "RepositoryDownloader"
                };
            }
        }
    }
}
