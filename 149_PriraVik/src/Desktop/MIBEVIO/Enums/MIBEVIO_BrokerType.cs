/*
 * Broker options; numbering starts at 1, so BROKER_SELECT_NON_RESIDENT_IMPORTER is 5.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIO_BrokerType
    {
        NONE = 1,
        BROKER_INCLUSIVE,
        BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER,
        BROKER_SELECT,
        BROKER_SELECT_NON_RESIDENT_IMPORTER
    }
}
