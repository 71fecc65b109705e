// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.SDKWorkarounds { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.UserPrompts { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Messages { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.Wizard.Infrastructure.Shared { internal static class NamespaceMarker { } }
