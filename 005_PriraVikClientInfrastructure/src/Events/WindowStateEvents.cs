/*
 * Prism event carrying a WindowStatePayload, whose WindowStates value starts as Normal until a
 * publisher sets it.
 */
using Microsoft.Practices.Prism.Events;
using System.Windows;

namespace PriraVik.Client.Infrastructure.Events
{
    public class WindowStateEvent : CompositePresentationEvent<WindowStatePayload>
    {
        public WindowStateEvent()
            : base()
        { }
    }

    public class WindowStatePayload
    {
        public WindowStates WindowState { get; set; }

        public WindowStatePayload()
        {
            WindowState = WindowStates.Normal;
        }
    }
}
