// Namespaces that the library's callers import (in 008, 012, 021, 041, 049, 067, 090, 098, 104,
// 113, 137, 149) but from which they use no type of this library: an internal marker keeps each
// namespace, so those using directives compile. No caller uses the markers.

namespace PriraVik.DataHelper.BusinessObjects { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.CSV { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Csv { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Casting { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Configuration { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.DAO { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.DatabaseQuery { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.DatabaseQuery.Binders { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.DatabaseQuery.Generics { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Dataset { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Entities.Toolbox { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Enumeration { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Enums { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.FileFormat { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.ImportSchema { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.ImportTemplate.Transform { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Interface.Events { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Logic { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Logic.Workflow { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Model { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Providers { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Rating { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Security { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Security.CryptographyHelper { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Security.CryptographyHelper.Exceptions { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Shipping { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Table { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.ToolBox { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Translation.Checker { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.TranslationMethods { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.TSSData { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.TSSData.Package { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.TSSData.Service { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Utilities { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelper.Utils { internal static class NamespaceMarker { } }
namespace PriraVik.DataHelpers { internal static class NamespaceMarker { } }
// 071 imports PriraVik.Imaging.Barcode (singular) beside the PriraVik.Imaging.Barcodes types it uses.
namespace PriraVik.Imaging.Barcode { internal static class NamespaceMarker { } }
