/*
 * Delegate type with the standard sender and EventArgs event shape.
 */
using System;

namespace PriraVik.Desktop.Shipping.Models
{
    public delegate void EnabledHandler(object sender, EventArgs e);
}
