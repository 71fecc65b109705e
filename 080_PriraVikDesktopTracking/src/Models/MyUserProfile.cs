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
            ProfileItems.Add(new ProfileItem { Key = "Trk_DfltTab_20160712", Name = "Default Tab", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "Trk_DfltSrchType_20160712", Name = "Default Search Type", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "Trk_SrchDays_20160712", Name = "Search Days", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "Trk_ScnDnlw_20160712", Name = "Scan Download", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "Trk_SpdPath_20160712", Name = "SPOD Download Path", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "Trk_SingleFileSPODs_20181221", Name = "Single File SPODs", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "Trk_RefTrackType_20171004", Name = "Reference Tracking Type", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "Trk_ThirdPtyAccte_20171004", Name = "Third Party Account", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_AccountType_20200605", Name = "PELVAVIO Account Type", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_DateRangeType_20200605", Name = "PELVAVIO Date Range Type", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_DetailType_20200605", Name = "PELVAVIO Detail Type", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_MktType_20200605", Name = "PELVAVIO Market Type", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_OriginCountry_20200605", Name = "PELVAVIO Origin Country", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_SearchDays_20200605", Name = "PELVAVIO Search Days", Value = "" });
            ProfileItems.Add(new ProfileItem { Key = "PELVAVIO_AccountCountry_20200708", Name = "PELVAVIO Account Country", Value = "" });
        }
    }
}
