// Namespaces that this module's files import but from which they use no type: an internal marker
// keeps each namespace, so those using directives compile. Nothing uses the markers.

namespace PriraVik.Client.Infrastructure.AppDomainManagement { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.AppDomainManagement.AppDomainWatcher { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Data { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Entities { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.MasterData { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.TranslationEditor.GUI.Data { internal static class NamespaceMarker { } }
