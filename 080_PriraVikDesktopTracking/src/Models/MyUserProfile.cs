using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Desktop.Tracking
{
    /// <summary>
    /// The tracking screen's per-user settings, as TrackingViewModel and PELVAVIOPopupViewModel
    /// read them from the profile.
    /// </summary>
    public class MyUserProfile : ModuleProfileItemsBase
    {
        public MyUserProfile()
        {
            ModuleName = "Tracking";
            // Each item offers the behaviours its readers apply: the screen's Combobox (BoolValue for
            // true/false items), the PELVAVIO popup's DefaultAndForce and DefaultAndView.
            Behaviours[] Screen = new Behaviours[] { Behaviours.None, Behaviours.Combobox };
            Behaviours[] Bool = new Behaviours[] { Behaviours.None, Behaviours.BoolValue };
            Behaviours[] Popup = new Behaviours[] { Behaviours.None, Behaviours.DefaultAndForce, Behaviours.DefaultAndView };
            Behaviours[] Both = new Behaviours[] { Behaviours.None, Behaviours.Combobox, Behaviours.DefaultAndForce, Behaviours.DefaultAndView };
            ProfileItems.Add(new ProfileItem { Key = "Trk_DfltTab_20160712", Name = "Default Tab", Value = "", AllowedBehaviours = Screen });
            ProfileItems.Add(new ProfileItem { Key = "Trk_DfltSrchType_20160712", Name = "Default Search Type", Value = "", AllowedBehaviours = Screen });
            ProfileItems.Add(new ProfileItem { Key = "Trk_SrchDays_20160712", Name = "Search Days", Value = "", AllowedBehaviours = Screen });
            ProfileItems.Add(new ProfileItem { Key = "Trk_ScnDnlw_20160712", Name = "Scan Download", Value = "", AllowedBehaviours = Bool });
            ProfileItems.Add(new ProfileItem { Key = "Trk_SpdPath_20160712", Name = "SPOD Download Path", Value = "", AllowedBehaviours = Screen });
            ProfileItems.Add(new ProfileItem { Key = "Trk_SingleFileSPODs_20181221", Name = "Single File SPODs", Value = "", AllowedBehaviours = Bool });
            ProfileItems.Add(new ProfileItem { Key = "Trk_RefTrackType_20171004", Name = "Reference Tracking Type", Value = "", AllowedBehaviours = Screen });
            ProfileItems.Add(new ProfileItem { Key = "Trk_ThirdPtyAccte_20171004", Name = "Third Party Account", Value = "", AllowedBehaviours = Both });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_AccountType_20200605", Name = "PELVAVIO Account Type", Value = "", AllowedBehaviours = Both });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_DateRangeType_20200605", Name = "PELVAVIO Date Range Type", Value = "", AllowedBehaviours = Both });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_DetailType_20200605", Name = "PELVAVIO Detail Type", Value = "", AllowedBehaviours = Popup });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_MktType_20200605", Name = "PELVAVIO Market Type", Value = "", AllowedBehaviours = Both });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_OriginCountry_20200605", Name = "PELVAVIO Origin Country", Value = "", AllowedBehaviours = Both });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_SearchDays_20200605", Name = "PELVAVIO Search Days", Value = "", AllowedBehaviours = Both });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_AccountCountry_20200708", Name = "PELVAVIO Account Country", Value = "", AllowedBehaviours = Both });
        }
    }
}
