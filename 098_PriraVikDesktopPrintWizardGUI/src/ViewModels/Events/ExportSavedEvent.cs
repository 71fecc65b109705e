// Published by EditMappingPopupViewModel when a layout is saved; its subscriber
// ExportWizardPopupViewModel reloads the saved layouts.
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.PrintWizard.GUI.ViewModels.Events
{
    public class ExportSavedEvent : CompositePresentationEvent<string> { }
}
