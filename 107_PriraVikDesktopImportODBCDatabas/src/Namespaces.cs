// A namespace the seed imports and no assembly declares; nothing is used from it.
namespace PriraVik.Client.Infrastructure.Adapters.ReferenceData { internal static class NamespaceMarker { } }
