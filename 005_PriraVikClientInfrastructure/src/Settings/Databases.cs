/*
 * Fixed key strings, one per administered data set, such as the address book, dimensions,
 * references, senders, shipments and pickups. Each key is a name followed by an
 * underscore-delimited suffix, and most keys end in an underscore.
 */
namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// These are const, so their values are copied into calling assemblies at compile time; a
    /// changed value reaches a caller only after that caller is rebuilt.
    /// </summary>
    public static class Databases
    {
        public const string AddressAdminKey = "AddressBookAdmin_A3FCED1F7CF5_";
        public const string DimensionsAdminKey = "DimensionsAdmin_1DB2238C08E0_";
        public const string ReferencesAdminKey = "ReferencesAdmin_0A274BA50411_";
        public const string BrokersAdminKey = "BrokersAdmin_4A46D7187080_";
        public const string SendersAdminKey = "SendersAdmin_1F6761ADE30D_";
        public const string CommodityAdminKey = "CommodityAdmin_EB755DAFFD30_";
        public const string HazMatAdminKey = "HazMatAdmin_2B7EE24AAA0B_";
        public const string IPDAdminKey = "IPDAdmin_878F7429F9B0_";
        public const string ThirdPartyAccountsAdminKey = "ThirdPartyAccountAdmin_BB2DB11A25EF_";
        public const string ShipmentsAdminKey = "ShipmentsAdmin_C645468C86D9_";
        public const string PickupsAdminKey = "PickupsAdmin_715A62977FBB_";
        public const string WebServicesAdminKey = "WebServicesAdmin_31DDBC9E2F76_";
        public const string FSMSServersAdminKey = "FSMSServerAdmin_369FFEB30925_";
        public const string FSMCafeAdminKey = "FSMCafeAdmin_7BD111BF8278_";
        /// <summary>
        /// Shares its suffix with FSMCafeAdminKey, but its prefix differs, so the two keys are
        /// still distinct strings.
        /// </summary>
        public const string FSMCafeMeterAdminKey = "CafeMetersAdmin_7BD111BF8278_";
        public const string ImagesAdminKey = "ImagesAdmin_481121AEB4BB_";
        public const string SmartPostHubsAdminKey = "SmartPostAdmin_FC49134A95F1_";
        public const string IORAdminKey = "IOR_FC49124G95F1_";
        public const string LTLItemsKey = "LTLItems_20151102_";
    }
}
