// A namespace of 005 that this folder's files import without using any type of it; no folder
// declares it. An internal marker keeps the namespace, so the using directive compiles.

namespace PriraVik.Client.Infrastructure.Enums { internal static class NamespaceMarker { } }
