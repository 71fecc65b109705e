/*
 * Declares one parameterless Update call that returns no result to the caller.
 */
namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public interface IUpdateCoreRetired
    {
        void Update();
    }
}
