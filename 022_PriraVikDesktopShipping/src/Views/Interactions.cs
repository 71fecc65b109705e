/*
 * Declares an internal class with no members, so it holds no state or behavior.
 */
using System.Windows;

namespace PriraVik.Desktop.Shipping.Views
{
    class Interactions
    {
    }
}
