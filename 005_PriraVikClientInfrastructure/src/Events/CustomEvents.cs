using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using System.Runtime.CompilerServices;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Transfer Object for responses to a Message Box dialog
    /// </summary>
    public enum MessageBoxResult
    {
        /// <summary>
        /// Returned when the dialog is closed without pressing any of its buttons.
        /// </summary>
        None,           // Nothing is returned from the dialog box.  This means that the user pressed the close button as opposed to one of the 3 Buttons.
        Yes,            // Yes button was selected
        No,
        Ok,
        Cancel,
        Abort,
        Retry,
        Ignore
    }

    /// <summary>
    /// The available buttons to display on the Message Box dialog
    /// </summary>
    public enum MessageBoxTypes
    {
        /// <summary>
        /// Each value picks the set of buttons to show. The numbers are explicit, so reordering the
        /// members does not change any stored or compared value.
        /// </summary>
        YesNo = 0,
        YesNoCancel = 1,
        Ok = 2,
        OkCancel = 3,
        // Further names the modules use.
        OKCancel = OkCancel,
        OKOnly = Ok,
        AffirmativeNegative = YesNo,
    }

    /// <summary>
    /// Used to indicate the state of a mouse.  Currently two states and not capturing prob is a third state.
    /// </summary>
    public enum MouseButtonState
    {
        /// <summary>
        /// None stands for a state other than pressed or released.
        /// </summary>
        Pressed,
        Released,
        None
    }


    /// <summary>
    /// Marks the direction of a transaction. The name is used exactly as spelled, so renaming it
    /// breaks every reference.
    /// </summary>
    public enum TransacationType
    {
        Input,
        Output,
        // Further names the modules use.
        Send = Input,
        Sent = Input,
        SENDING = Input,
        Request = Input,
        Out = Input,
        CallbacksOut = Input,
        CoreCallRequest = Input,
        Web_Services_Post = Input,
        Transaction = Input,
        CreateShipment = Input,
        Consignment = Input,
        Print = Input,
        Delete = Input,
        Get = Input,
        Receive = Output,
        Received = Output,
        RECEIVING = Output,
        Reply = Output,
        Response = Output,
        In = Output,
        CallbacksIn = Output,
        CoreCallReply = Output,
        Web_Services_Reply = Output,
        Processed = Output,
    }

    /// <summary>
    /// Enums representing the current state of a Client Window.  This informs the users as to what state to 
    /// display the window.  However, the Button events or the four corner arrows on the toolbox cause the Event aggregator to send a message to change the size so that the
    /// window is put into the correct state.
    /// </summary>
    public enum WindowStates
    {
        /// <summary>
        /// Lists the window states that a size-change message can request.
        /// </summary>
        Maximized,
        Minimized,
        Normal,
        // Further names the modules use.
        Maximize = Maximized,
        Minimize = Minimized,
    }
}
