// Namespaces of 005 and 001 that the designer's files import without using any type of them; no
// folder declares them. An internal marker keeps each namespace, so those using directives
// compile. No caller uses the markers.

namespace PriraVik.Client.Infrastructure.Adapters.ExceptionManagement { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utility { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.BusinessObjectsService_1_0_0 { internal static class NamespaceMarker { } }
