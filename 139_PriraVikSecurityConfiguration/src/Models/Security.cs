/*
 * Holds constants that describe this module's security entry; Menu builds a fresh description with
 * the same fixed key and display name on every read.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Security.Configuration.Models
{
    public static class Security
    {
        //Pass in this module's GUID here.
        public const string GUID = "FC2C7948-72AB-4301-AA6F-7C40E5CD9A0F";

        public static SecuredKeyDescription Menu
        {
            get { return new SecuredKeyDescription { Key = "SecurityConfiguration_B1FBFB3A-5F51-44BA-8308-0660ED2D1D81", Name = "Security Configuration" }; }
        }
    }
}
