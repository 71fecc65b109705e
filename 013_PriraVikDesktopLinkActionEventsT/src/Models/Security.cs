/*
 * Security identifiers for this tracking actions module. Menu builds a new SecuredKeyDescription
 * on each access. Its Key is the module name joined to a fixed suffix, and its Name is the bare
 * module name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Models
{
    public class Security
    {
        public const string GUID = "3f39312c-0c41-4fc7-8ad1-28d4c5bb57cd";
        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription description = new SecuredKeyDescription();
                description.Key = "PriraVik.Desktop.Link.ActionEvents.Tracking_fc350d8a-cbce-4576-8d94-246849aedc9f";
                description.Name = "PriraVik.Desktop.Link.ActionEvents.Tracking";

                return description;
            }
        }
    }
}
