// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.Exceptions { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ViewModels { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Shipping { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Shipping.Requests { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Shipping.Responses { internal static class NamespaceMarker { } }
