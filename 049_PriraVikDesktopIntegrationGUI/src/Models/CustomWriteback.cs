/*
 * Fixed GUID strings for the custom writeback grouping and integration; SaveObjectActionShower
 * puts both into its mapping popup.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class CustomWriteback
    {
        public const string WRITEBACK_GROUPING_ID = "1827C355-A278-404A-A1EA-FC26898F17AC";
        public const string WRITEBACK_ID = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7";
    }
}
