// Namespaces that the files import but from which they use no type: an internal
// marker keeps each namespace, so those using directives compile. Nothing uses the markers.

namespace PriraVik.Desktop.ReturnTechnology.Batch.Models.Security { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ValueConverters { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Security.Vault { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.ErrorDistribution { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.DataProcessing { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Services.Communications { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Services.DataServices { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Model { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.CustomExceptions { internal static class NamespaceMarker { } }
