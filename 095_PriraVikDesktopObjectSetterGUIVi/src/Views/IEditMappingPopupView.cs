using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ObjectSetter.GUI.Views
{
    /// <summary>
    /// The "Edit Object Mapping" popup view.
    /// </summary>
    public interface IEditMappingPopupView : IView
    {
    }
}
