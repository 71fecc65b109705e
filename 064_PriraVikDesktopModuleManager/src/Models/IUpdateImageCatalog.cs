/*
 * Declares one parameterless UpdateImages call that returns nothing to callers.
 */
namespace PriraVik.Desktop.ModuleManager.Models
{
    public interface IUpdateImageCatalog
    {
        void UpdateImages();
    }
}
