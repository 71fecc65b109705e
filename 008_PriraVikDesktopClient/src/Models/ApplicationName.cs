/*
 * Holds the application title text, which ends in a space and "v".
 */
namespace PriraVik.Desktop.Client.Models
{
    public static class ApplicationName
    {
        public const string APPLICATION_NAME = "PriraVik Automation Toolbox  v";
    }
}
