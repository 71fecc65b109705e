/*
 * Controlled export kinds for international shipments, alphabetical, so DEA_036 is the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum InternationalControlledExportType
    {
        DEA_036,
        DEA_236,
        DEA_486,
        DSP_05,
        DSP_61,
        DSP_73,
        DSP_85,
        DSP_94,
        DSP_LICENSE_AGREEMENT,
        FROM_FOREIGN_TRADE_ZONE,
        WAREHOUSE_WITHDRAWAL,
    }
}
