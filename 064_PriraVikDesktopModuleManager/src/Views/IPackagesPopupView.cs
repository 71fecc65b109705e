/*
 * An IView extension that exposes one settable integer property, DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IPackagesPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
