// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.ScreenLinking { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ViewModelExtensions { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utilities { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.IntegrationWizard.Models { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Forms { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.BusinessObjectExtensions { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Services.UserSettings { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Extensions { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.DataProviders { internal static class NamespaceMarker { } }
