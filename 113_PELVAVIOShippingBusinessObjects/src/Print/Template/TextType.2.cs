/*
 * Where a text element's content comes from: static, variable, extended, or VariableAtttribute,
 * numbered 1 to 4.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum TextType
    {
        None = 0,
        StaticText = 1,
        VariableText = 2,
        ExtendedText = 3,
        VariableAtttribute = 4
    }
}
