/*
 * Page orientation for templates, with None as 0 ahead of landscape and portrait.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    public enum PageOrientationType
    {
        None = 0,
        Landscape = 1,
        Portrait = 2
    }
}
