// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.Adapters.DataLib { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.DesktopEnvironment { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.DialogWindow { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Dialog { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Entities { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Model.WorkingModel { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utilities { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utils { internal static class NamespaceMarker { } }
