// The contract of the listener the module registers as a singleton
// and resolves at once, so that it subscribes to the wizards' edit events.
namespace PriraVik.Desktop.TranslationEditor.GUI
{
    public interface IEditManipulationListener
    {
    }
}
