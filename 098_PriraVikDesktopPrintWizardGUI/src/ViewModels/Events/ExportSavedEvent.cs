// Written from its publisher (EditMappingPopupViewModel) and its
// subscriber (ExportWizardPopupViewModel, which reloads the saved layouts).
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.PrintWizard.GUI.ViewModels.Events
{
    public class ExportSavedEvent : CompositePresentationEvent<string> { }
}
