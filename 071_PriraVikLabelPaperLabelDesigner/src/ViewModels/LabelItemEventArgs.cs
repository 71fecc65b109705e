/*
 * Event arguments that carry an EventType; with no argument the constructor uses EventType.NONE.
 */
using System;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class LabelItemEventArgs : EventArgs
    {
        public EventType eventType { get; set; }

        public LabelItemEventArgs(EventType et = EventType.NONE)
        {
            eventType = et;
        }
    }
}
