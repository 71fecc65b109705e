/*
 * Whether print output comes from a file or a buffer, and whether it holds one item or several.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [System.Serializable]
    public enum PrintItemType
    {
        None = 0,
        FileMultiple = 1,
        FileSingle = 2,
        BufferMultiple = 3,
        BufferSingle = 4
    }
}
