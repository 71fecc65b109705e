/*
 * Declares an empty model class with no fields, properties or methods.
 */
namespace PELVAVIO.NewInstall.GUI.Models
{
    public class ProductCodeCollection
    {
    }
}
