using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Desktop.Client.Profile;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// The shell's user profile items ("General Settings"): the default sender and a pinned quick
    /// links bar, which the shell applies when a profile loads.
    /// </summary>
    public class GeneralSettings : ModuleProfileItemsBase
    {
        public GeneralSettings() : base()
        {
            this.ModuleName = "General Settings";
            AddString(SettingsKeys.DefaultSenderKey, SettingsKeys.DefaultSenderName, new Behaviours[] { Behaviours.None });
            AddBool(SettingsKeys.PinQuickLinksBarKey, SettingsKeys.PinQuickLinksBarName, new Behaviours[] { Behaviours.None });
        }
    }
}
