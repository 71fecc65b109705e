// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.Wrappers { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ViewModels { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Encryption { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Data { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Db { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Dto { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utilities.WPFValidation { internal static class NamespaceMarker { } }
