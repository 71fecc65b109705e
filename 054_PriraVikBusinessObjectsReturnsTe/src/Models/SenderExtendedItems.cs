/*
 * Keys for the sender username and password entries that the bootstrapper registers.
 */
namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public static class SenderExtendedItems
    {
        public const string RT_USERNAME = "RT_USERNAME_20211109";
        public const string RT_PASSWORD = "RT_PASSWORD_20211109";
    }
}
