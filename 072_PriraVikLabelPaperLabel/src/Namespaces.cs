// Namespaces that the designer (071) imports without using any type of them: an internal marker
// keeps each namespace, so those using directives compile. No caller uses the markers.

namespace PriraVik.Label.PaperLabel.Converters { internal static class NamespaceMarker { } }
namespace PriraVik.Label.PaperLabel.Encoders { internal static class NamespaceMarker { } }
namespace PriraVik.Label.PaperLabel.Evaluation { internal static class NamespaceMarker { } }
namespace PriraVik.Label.PaperLabel.IO { internal static class NamespaceMarker { } }
