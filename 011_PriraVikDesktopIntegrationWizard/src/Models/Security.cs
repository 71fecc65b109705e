using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models
{
    /// <summary>
    /// Security settings for this plug-in.
    /// </summary>
    public class Security
    {
        /// <summary>
        /// Fixed identifier; changing it breaks existing permission records.
        /// </summary>
        public const string GUID = "3BDEF3F2-A10B-4E38-8B4C-3A8183F2B971";

        /// <summary>
        /// This value is used to build the key, this is valid for the project
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            // A new instance is returned on every read, so changes made to it are not kept.
            get
            {
                //The Name/Key value presented in the SDK 
                return new SecuredKeyDescription()
                {
                    Key = @"PriraVik.Desktop.Integration.Wizard.PickupsInteraction_9C14A702-B013-459F-A97A-195B5E00BCBD",
                    Name = @"PriraVik.Desktop.Integration.Wizard.PickupsInteraction"
                };
            }
        }
    }
}
