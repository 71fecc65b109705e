/*
 * How a template region behaves: repetitive, iterative or totals, numbered 1 to 3.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum RegionType
    {
        None = 0,
        Repetitive = 1,
        Iterative = 2,
        Totals = 3
    }
}
