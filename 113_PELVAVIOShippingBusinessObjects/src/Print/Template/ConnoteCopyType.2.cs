/*
 * Which connote copies apply. All is 3, numerically the sum of the two copy kinds (1 + 2).
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum ConnoteCopyType
    {
        None = 0,
        Data_Entry = 1,
        Customs_Controlled = 2,
        All = 3
    }
}
