// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace Csv { internal static class NamespaceMarker { } }
namespace PriraVik.BarcodeParser.BarcodeParsers.USPSParser.Astra { internal static class NamespaceMarker { } }
namespace PriraVik.Beacon.BusinessObjects.WorkAssignments { internal static class NamespaceMarker { } }
namespace PriraVik.Beacon.GUI.Factories { internal static class NamespaceMarker { } }
namespace PriraVik.Tracking.BusinessObjects { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Logging { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Events.Base { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utility { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utilities { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Interfaces { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Models { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.SettingsEvents { internal static class NamespaceMarker { } }
