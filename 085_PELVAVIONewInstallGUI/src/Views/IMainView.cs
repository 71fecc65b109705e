using PriraVik.Client.Infrastructure;

namespace PELVAVIO.NewInstall.GUI.Views
{
    /// <summary>
    /// Main view interface
    /// </summary>
    public interface IMainView : IView
    {
        /// <summary>
        /// Display index of this view.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
