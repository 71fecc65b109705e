/*
 * Declares a Prism event for a function key press, with a payload holding the WPF Key and the
 * state of each modifier key.
 */
using Microsoft.Practices.Prism.Events;
using System.Windows.Input;

namespace PriraVik.Client.Infrastructure.Events
{
    public class FunctionKeyDownEvent : CompositePresentationEvent<FunctionKeyPayload>
    {
    }

    public class FunctionKeyPayload
    {
        public Key Key { get; set; }
        public bool ShiftKeyDown { get; set; }
        public bool ControlKeyDown { get; set; }
        public bool AltKeyDown { get; set; }
        public bool WindowsKeyDown { get; set; }
        /// <summary>
        /// Defaults to Key.None with no modifier held, so an unset payload names no key.
        /// </summary>
        public FunctionKeyPayload()
        {
            this.Key = Key.None;
            this.ShiftKeyDown = false;
            this.ControlKeyDown = false;
            this.AltKeyDown = false;
            this.WindowsKeyDown = false;
        }
    }
}
