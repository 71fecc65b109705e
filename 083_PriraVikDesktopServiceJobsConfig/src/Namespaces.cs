// Namespaces that the files import but from which they use no type: an internal
// marker keeps each namespace, so those using directives compile. Nothing uses the markers.

namespace PriraVik.Client.Infrastructure.Command { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utilities.Attributes { internal static class NamespaceMarker { } }
