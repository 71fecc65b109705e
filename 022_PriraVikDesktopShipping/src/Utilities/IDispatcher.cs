/*
 * Lets callers hand actions to Invoke or BeginInvoke through an interface.
 */
using System;

namespace PriraVik.Desktop.Shipping.Utilities
{
    public interface IDispatcher
    {
        void Invoke(Action action);

        void BeginInvoke(Action action);
    }
}
