/*
 * Collects string constants for profile settings in pairs: a _Key that identifies a setting and a
 * _Name that gives its readable label. Because they are const, each value is copied into every
 * assembly that uses it at compile time, so an edit reaches those assemblies only after they are
 * recompiled.
 */
namespace PriraVik.MIBEVIO.BasicHandling.GUI.Profiles
{
    /// <summary>
    /// Profile constants that are to be maintained at PriraVik end
    /// </summary>
    public static class ProfileConstants
    {

        public const string SPODDownloadPath_Key = "Trk_SpdPath_20160712";
        public const string SPODDownloadPath_Name = "SPOD Download Path";

        //CXSW-695 ->  Consolidate SPODs
        public const string SingleFileSPODs_Key = "Trk_SingleFileSPODs_20181221";
        /// <summary>
        /// The matching key constant above is SingleFileSPODs_Key, with an s, so the prefixes of
        /// this pair differ by one letter.
        /// </summary>
        public const string SingleFileSPOD_Name = "Consolidate SPODs";
                
        public const string DownloadTrackingEvents_Key = "Trk_ScnDnlw_20160712";
        public const string DownloadTrackingEvents_Name = "Download All Tracking Scans";

        public const string NumberOfDays_Key = "Trk_SrchDays_20160712";
        public const string NumberOfDays_Name = "Search Days";

        public const string DefaultSearchType_Key = "Trk_DfltSrchType_20160712";
        public const string DefaultSearchType_Name = "Search Type";

        public const string DefaultTab_Key = "Trk_DfltTab_20160712";
        public const string DefaultTab_Name = "Default Tab";

        public const string ReferenceTrackingType_Key = "Trk_RefTrackType_20171004";
        public const string ReferenceTrackingType_Name = "Reference Tracking Type";

        /// <summary>
        /// Key and label texts are independent, so changing a _Name relabels a setting without
        /// touching its _Key string.
        /// </summary>
        public const string ThirdPartyTrackingAcct_Key = "Trk_ThirdPtyAccte_20171004";
        public const string ThirdPartyTrackingAcct_Name = "Third Party Account";
    }
}
