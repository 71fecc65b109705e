// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.DataSourceTranslation.BusinessObjects.Data.Entities { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.WPF.Behaviour { internal static class NamespaceMarker { } }
namespace Microsoft.Practices.ObjectBuilder2 { internal static class NamespaceMarker { } }
namespace EntityFrameworkDesktopExtensions { internal static class NamespaceMarker { } }
