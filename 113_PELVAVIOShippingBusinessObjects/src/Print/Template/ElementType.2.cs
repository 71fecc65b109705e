/*
 * Kinds of template element. Values 0 to 2 match Print.ElementType, and further kinds run up to
 * Polygon = 11, each numbered explicitly.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum ElementType
    {
        None = 0,
        Text = 1,
        Line = 2,
        Rectangle = 3,
        Barcode_128C = 4,
        Barcode_39 = 5,
        Barcode_PDF417 = 6,
        Combined = 7,
        Logo = 8,
        Region = 9,

        Ellipse =10,
        Polygon =11
    }
}
