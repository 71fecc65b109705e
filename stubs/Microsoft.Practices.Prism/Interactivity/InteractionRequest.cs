// Stand-in for Prism 4's interaction requests (InteractionRequest<T>, Notification, Confirmation,
// InteractionRequestedEventArgs), written from this program's callers: a view model raises a
// request, and the view's trigger action (the project's PopupWindowAction) shows it.
using System;

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    public class Notification
    {
        public string Title { get; set; }

        public object Content { get; set; }
    }

    /// <summary>A notification that asks the user to confirm; the popup shows it with its confirmation window.</summary>
    public class Confirmation : Notification
    {
    }

    /// <summary>The request's context, and the callback to run once the user has closed it.</summary>
    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(Notification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public Notification Context { get; private set; }

        public Action Callback { get; private set; }
    }

    /// <summary>What a view's trigger listens to.</summary>
    public interface IInteractionRequest
    {
        event EventHandler<InteractionRequestedEventArgs> Raised;
    }

    public class InteractionRequest<T> : IInteractionRequest where T : Notification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        /// <summary>Raises Raised; the listener calls back, and callback then gets the context.</summary>
        public void Raise(T context, Action<T> callback)
        {
            EventHandler<InteractionRequestedEventArgs> handler = Raised;
            if (handler != null)
                handler(this, new InteractionRequestedEventArgs(context, () => { if (callback != null) callback(context); }));
        }
    }
}
