// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace DataGridUtilities { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Caching { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.CustomFolders { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Customers { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Messaging { internal static class NamespaceMarker { } }
namespace PriraVik.Tracking.BusinessObjects { internal static class NamespaceMarker { } }
