// The EULA screens import PriraVik.EULA.BusinessObjects.Enum (085's MainView) and
// PriraVik.EULA.BusinessObjects.Common (009's AcceptEULAPopupViewModel) but use no type of them:
// an internal marker keeps each namespace.
namespace PriraVik.EULA.BusinessObjects.Enum
{
    internal static class NamespaceMarker { }
}

namespace PriraVik.EULA.BusinessObjects.Common
{
    internal static class NamespaceMarker { }
}
