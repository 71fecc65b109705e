// Namespaces that modules import (044, 052, 076, 085, 022, 091) and that hold no type of their own yet.
namespace PriraVik.Client.Infrastructure.Configuration { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Timing { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Input { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Database.DTO { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Commands { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.BusinessItems { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.PreferenceHandlers { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Exceptions { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.GlobalDataStore { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Destinations.DataProviders { internal static class NamespaceMarker { } }
