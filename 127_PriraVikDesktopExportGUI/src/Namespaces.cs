// Namespaces that this folder's files import without using any type of them; no folder declares
// them. An internal marker keeps each namespace, so the using directives compile.

namespace PriraVik.BusinessObjects.ExportUtility { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.DataHelpers { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Export.GUI.Models.DatabaseAccess { internal static class NamespaceMarker { } }
