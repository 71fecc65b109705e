// Namespaces that this folder's files import without using any type of them. An internal marker
// keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.Progress { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Progress.Events { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Eventing { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utility { internal static class NamespaceMarker { } }
