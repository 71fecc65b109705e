// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Framework.Core { internal static class NamespaceMarker { } }
namespace PriraVik.Framework.Security { internal static class NamespaceMarker { } }
namespace PriraVik.Framework.XmlRequest { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Controls.Events { internal static class NamespaceMarker { } }
namespace PriraVik.Client.ProgressDialog { internal static class NamespaceMarker { } }
namespace PriraVik.Client.ProgressStatusControl { internal static class NamespaceMarker { } }
namespace PriraVik.Client.DesktopClient { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.AppConfig { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ShellInitialization { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Models { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Ftp { internal static class NamespaceMarker { } }
