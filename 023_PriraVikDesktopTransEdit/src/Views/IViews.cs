// The view contracts of the Trans Edit screen and its parse
// popup (ITransEditView stands in TransEditView.xaml.cs, which is left out of the build).
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TransEdit.Views
{
    public interface ITransEditView : IView
    {
    }

    public interface IParseView : IView
    {
    }
}
