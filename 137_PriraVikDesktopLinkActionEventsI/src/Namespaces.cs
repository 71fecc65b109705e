// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Resources { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Views { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.DataAccess.Factories { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.IntegrationWizard.Actions { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.IntegrationWizard.Logic { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Util { internal static class NamespaceMarker { } }
