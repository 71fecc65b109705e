/*
 * Basic print element kinds; Print.Template.ElementType repeats these three values and adds more.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [System.Serializable]
    public enum ElementType
    {
        None = 0,
        Text = 1,
        Line = 2
    }
}
