/*
 * Declares an Update call taking nothing and returning nothing, so callers get no outcome back.
 */
namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public interface IUpdateImages
    {
        void Update();
    }
}
