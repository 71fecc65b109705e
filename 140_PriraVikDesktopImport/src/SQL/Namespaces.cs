// Namespaces SQLServerSetupViewModel imports and no assembly of this program declares; nothing is used from them.
namespace PriraVik.Client.Infrastructure.Base { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.XmlConverter { internal static class NamespaceMarker { } }
