// Namespaces that this module's files import and that hold no type of their own.
namespace PELVAVIO.NewInstall.GUI.Common { internal static class NamespaceMarker { } }
namespace PELVAVIO.NewInstall.GUI.Common.ViewModels { internal static class NamespaceMarker { } }
namespace PELVAVIO.NewInstall.GUI.Common.Models { internal static class NamespaceMarker { } }
namespace PELVAVIO.NewInstall.GUI.Common.Interfaces { internal static class NamespaceMarker { } }
namespace PELVAVIO.NewInstall.GUI.Models.Personalize { internal static class NamespaceMarker { } }
namespace PELVAVIO.NewInstall.GUI.Utility { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Admin.Databases.Services { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Databases.Services { internal static class NamespaceMarker { } }
