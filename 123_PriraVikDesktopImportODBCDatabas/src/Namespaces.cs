// A namespace the seed imports and no assembly declares; nothing is used from it.
namespace PriraVik.Desktop.Import.ODBCDatabase.Data.Sqlite { internal static class NamespaceMarker { } }
