// Namespaces that ImportProviderODBCModule imports and no assembly of this program declares;
// nothing is used from them, so each is declared here empty so the usings resolve.
namespace PriraVik.CommonServices.Logging { internal static class NamespaceMarker { } }
namespace PriraVik.CommonServices.Messages.ServiceActionMessages { internal static class NamespaceMarker { } }
namespace PriraVik.CommonServices.Messages.UpdateWPFContol { internal static class NamespaceMarker { } }
namespace PriraVik.CommonServices.Messages.WindowsDialogs { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Controls.View { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Controls.ViewModel { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Controls.Windows { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Security.MenuItems { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Security.ModuleItems { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Security.PartItems { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Database.Daos { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utility { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Import.ODBCDatabase.Server.Interfaces { internal static class NamespaceMarker { } }
