/*
 * Delegate type for change events, taking a sender and EventArgs.
 */
using System;

namespace PriraVik.Desktop.Shipping.Models
{
    public delegate void ChangedEventHandler(object sender, EventArgs e);
}
