// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Desktop.RateValidation.Extensions { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.RateValidation.DownloadService { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.RateValidation.Logic { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Modularity { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utilities { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Views { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Unity { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Services.TaaS { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Providers { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.LocationManager { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Commands.Dispatcher { internal static class NamespaceMarker { } }
namespace PriraVik.Rating.BusinessObjects.IntegrationFramework { internal static class NamespaceMarker { } }
namespace PriraVik.Contracts { internal static class NamespaceMarker { } }
