using System;

namespace PriraVik.Desktop.Rating.Utilities
{
    /// <summary>
    /// Handles the dispatching of code.
    /// </summary>
    public interface IDispatcher
    {
        // Methods

        /// <summary>
        /// Invokes a supplied delegate in the its own thread.
        /// </summary>
        /// <param name="action">Delegate action to perform when invoked.</param>
        void Invoke(Action action);

        /// <summary>
        /// Begins invoking a supplied delegate in the its own thread.
        /// </summary>
        /// <param name="action">Delegate action to perform when invoked in the thread.</param>
        void BeginInvoke(Action action);
    }
}
