/*
 * Names custom print options; the members take implicit values 0 to 3 in declaration order.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [System.Serializable]
    public enum CustomOptionType
    {
        None,
        PELVAVIO_Logo_File_Name,
        InfoToolbox,
        Consolidation
    }
}
