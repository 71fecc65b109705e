// Namespaces that this module's files import and that hold no type of their own.
namespace PriraVik.BusinessObjects.Common { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Receiver { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Locations { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Behaviors { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Search { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Services.Security { internal static class NamespaceMarker { } }
