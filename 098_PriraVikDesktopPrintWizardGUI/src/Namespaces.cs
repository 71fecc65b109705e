// Namespaces of 005 and 001 that the print wizard's files import without using any type of them;
// no folder declares them. An internal marker keeps each namespace, so those using directives
// compile. No caller uses the markers.

namespace PriraVik.Client.Infrastructure.Reporting { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Logging.Helpers { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Security { internal static class NamespaceMarker { } }
