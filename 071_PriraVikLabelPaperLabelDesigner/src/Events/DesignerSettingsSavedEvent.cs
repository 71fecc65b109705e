/*
 * Prism event published with the DesignerSettings instance once settings are saved.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Label.PaperLabelDesigner.Events
{
    public class DesignerSettingsSavedEvent : CompositePresentationEvent<DesignerSettings>{}
}
