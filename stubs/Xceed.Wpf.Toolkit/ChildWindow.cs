// Stand-in for the Xceed WPF toolkit's ChildWindow (the toolkit is not served by any registry).
// 008's Shell styles every ChildWindow (xctk:ChildWindow) and 008's CustomChildWindow derives from it:
// a window-like content control shown inside its parent window.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class ChildWindow : ContentControl
    {
    }
}
