/*
 * Holds one constant: the client executable's file name.
 */
namespace PriraVik.ProductLauncher.Library
{
    public static class FileName
    {
        public const string Name = "PriraVik.Desktop.Client.exe";
    }
}
