// Namespaces the files import and no assembly of this program declares; nothing is used from them.
namespace PriraVik.Client.Infrastructure.Encrypt { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Imports { internal static class NamespaceMarker { } }
namespace PriraVik.Database.BaseDBContext.Server { internal static class NamespaceMarker { } }
namespace ToolboxCoreDatabase.Interfaces { internal static class NamespaceMarker { } }
namespace ToolboxCoreDatabase.Utilities { internal static class NamespaceMarker { } }
