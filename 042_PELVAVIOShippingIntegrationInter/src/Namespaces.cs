// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.Services.LogManager { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Configuration { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Configuration.Interfaces { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Token { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.GUI.Common { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.GUI.Interface { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.GUI.Service { internal static class NamespaceMarker { } }
namespace PELVAVIO.Shipping.BusinessObjects.Helpers { internal static class NamespaceMarker { } }
namespace PELVAVIO.Shipping.BusinessObjects.Samples { internal static class NamespaceMarker { } }
