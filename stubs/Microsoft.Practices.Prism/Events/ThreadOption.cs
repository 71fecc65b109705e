// Stand-in for Prism 4's ThreadOption, written from this program's callers: the thread on which a
// subscriber asks to receive an event.
namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        /// <summary>On the thread that publishes, before Publish returns.</summary>
        PublisherThread,
        /// <summary>Posted to the UI thread's synchronization context.</summary>
        UIThread,
        /// <summary>On a thread-pool thread.</summary>
        BackgroundThread
    }
}
