// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.Client.Infrastructure.Models { internal static class NamespaceMarker { } }
