// Test stand-in (see PresentationFramework.csproj): WPF's Application, of which the data providers
// read Current to reach its dispatcher. No application runs in the tests, so there is none; the
// providers' event publishing catches that, as it does when Application.Current is missing.
namespace System.Windows
{
    public class Application : System.Windows.Threading.DispatcherObject
    {
        public static Application Current
        {
            get { return null; }
        }
    }
}
