// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.BusinessObjects.StoreCloseout { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ActivityItems { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Encryption { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.AddressVerification.Batch.Utilities { internal static class NamespaceMarker { } }
