/*
 * Declares a single Update operation with no arguments and no return value.
 */
namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public interface IUpdateHelp
    {
        void Update();
    }




}
