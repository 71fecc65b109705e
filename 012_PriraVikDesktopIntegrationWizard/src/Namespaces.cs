// Namespaces that this folder's files import without using any type of them; no folder that this
// project references declares them. An internal marker keeps each namespace, so the using
// directives compile.

namespace PriraVik.Business.Shipping.Abstractions { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Administration { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Automation { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Security { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Shipping.Actions { internal static class NamespaceMarker { } }
namespace PriraVik.BusinessObjects.Track { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Configurations { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Actions { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.FileSystem { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Logging.Constants { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Resources { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Adapters.Validation { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Common { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Controls { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Controls.FolderBrowser { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.DataAccess { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.IntegrationWizard.Providers { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Logger { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Infrastructure.Models { internal static class NamespaceMarker { } }
namespace PriraVik.Client.Modules { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Common { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Helper { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Misc { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Popups { internal static class NamespaceMarker { } }
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Providers { internal static class NamespaceMarker { } }
namespace PriraVik.GenericExpress.IntegrationWizard { internal static class NamespaceMarker { } }
namespace PriraVik.Integration.Business.Interfaces { internal static class NamespaceMarker { } }
namespace PriraVik.Shipping.Integration.Service { internal static class NamespaceMarker { } }
