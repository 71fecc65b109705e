// Test stand-in (see PresentationFramework.csproj): WPF's UserControl, named only so that Entity
// Framework's scan of an assembly holding both a context and WPF views (126's SQL Control Panel)
// can load that assembly's types under Mono. No test makes a view.
namespace System.Windows.Controls
{
    public class UserControl
    {
    }
}
