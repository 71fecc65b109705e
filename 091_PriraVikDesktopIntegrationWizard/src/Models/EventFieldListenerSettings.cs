/*
 * Pairs an event with a field for serialization. The constructor creates both objects, so a
 * freshly built instance has a non-null Event and Field.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class EventFieldListenerSettings
    {
        public EventItem Event { get; set; }
        public Field Field { get; set; }

        public EventFieldListenerSettings()
        {
            Event = new EventItem();
            Field = new Field();
        }
        
    }
}
