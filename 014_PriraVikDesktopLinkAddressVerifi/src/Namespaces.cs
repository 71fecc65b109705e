// Namespaces that this folder's files import without using any type of them; no folder that this
// project references declares them. An internal marker keeps each namespace, so the using
// directives compile.

namespace PriraVik.Client.Infrastructure.Interactions { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Messaging { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Link.AddressVerification.Adapters { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Link.AddressVerification.Services { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Link.AddressVerification.Services.HardCopy { internal static class NamespaceMarker { } }
