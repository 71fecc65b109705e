// Namespaces of 001 and 005 that this folder's files import without using any type of them; no
// folder declares them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Tracking.BusinessObjects { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Security { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Types { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Messages { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.ConsolidationData { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Data { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Communication { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Input { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.EncryptionServices { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Output { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Common { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utility { internal static class NamespaceMarker { } }
