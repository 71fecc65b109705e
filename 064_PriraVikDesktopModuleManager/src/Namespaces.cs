// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.DataProviders.Databases { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ExtensionHelper { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Messaging { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.ModuleManager.Helpers { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.ModuleManager.Models.EventAggregatorArguments { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Adapters.ModuleService { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Window_Components.GenericMessagePopup { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ViewModels { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utility { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Modules.Modules { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Globals { internal static class NamespaceMarker { } }
