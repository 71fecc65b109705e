// Namespaces that this module's files import but from which they use no type: an internal marker
// keeps each namespace, so those using directives compile. Nothing uses the markers.

namespace PriraVik.Client.Infrastructure.Contracts { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Extentions { internal static class NamespaceMarker { } }
