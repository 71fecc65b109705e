/*
 * Declares two Prism events for key down and key up. Each carries only a string payload.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class KeyDownEvent : CompositePresentationEvent<String>
    {
        #region Constructors
        public KeyDownEvent()  {}
        #endregion
    }

    public class KeyUpEvent : CompositePresentationEvent<String>
    {
        #region Constructors
        public KeyUpEvent() { }
        #endregion
    }
}
