/*
 * Template kinds: base or extended, with NONE as 0.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum TemplateType
    {
        NONE = 0,
        BASE = 1,
        EXTENDED = 2
    }
}
