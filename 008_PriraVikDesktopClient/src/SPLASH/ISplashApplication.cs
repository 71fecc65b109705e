/*
 * Splash screen contract to show, hide, process events and update its message, plus a DoEvents
 * delegate taking one object.
 */
namespace PriraVik.Desktop.Client.SPLASH
{
    public delegate void DoEvents(object arg);

    public interface ISplashApplication
    {
        void ShowSplash();
        void HideSplash();
        void DoEvents();
        void UpdateSplashMessage(string message);
    }
}
