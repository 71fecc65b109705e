// Namespaces that the files import but from which they use no type: an internal
// marker keeps each namespace, so those using directives compile. Nothing uses the markers.

namespace PriraVik.Tracking.BusinessObjects { internal static class NamespaceMarker { } }
namespace PriraVik.Shipping.WPF.Framework { internal static class NamespaceMarker { } }
namespace PriraVik.LargeBatch.DataHelper { internal static class NamespaceMarker { } }
namespace PriraVik.LargeBatch.BusinessObjects.Tracking { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Shipping.SPOD { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.FsmData { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.AddressValidation { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.LargeBatch.Models.Returns { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Utility.Admin { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Views { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Cancelation { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Storage { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.RegionManagement { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Accounts { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Queue { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Config { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Caching { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Performance { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Services.LocalCredentials { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.ServiceProviders { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Shipping.SPOD.SPODCompletedBatch { internal static class NamespaceMarker { } }
