using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Client.Views
{
    // Views whose view models take them by interface and that have no interface file of their own.
    public interface IMessageView : IView { }
    public interface IFontChooserView : IView { }
    public interface IAuthenticationView : IView { }
}
