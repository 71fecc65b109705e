// Stand-in for Prism namespaces that this program's files import without using any type of them
// (Microsoft.Practices.Prism.ViewModel, .Mvvm, .PubSubEvents, .Common). An internal marker in each
// keeps the namespace, so those using directives resolve.
namespace Microsoft.Practices.Prism.ViewModel
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Practices.Prism.Mvvm
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Practices.Prism.PubSubEvents
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Practices.Prism.Common
{
    internal static class NamespaceMarker
    {
    }
}
