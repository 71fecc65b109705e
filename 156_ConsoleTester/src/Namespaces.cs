// Namespaces that the files import but from which they use no type: an internal
// marker keeps each namespace, so those using directives compile. Nothing uses the markers.

namespace PriraVik.BusinessObjects.Common { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.UserProfile { internal static class NamespaceMarker { } }
