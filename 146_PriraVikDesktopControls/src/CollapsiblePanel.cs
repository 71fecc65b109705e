/*
 * Expander subclass whose static constructor overrides its default style key with its own type, so
 * its look comes from a style keyed to CollapsiblePanel.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Controls
{
    public class CollapsiblePanel : Expander
    {
        static CollapsiblePanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CollapsiblePanel), new FrameworkPropertyMetadata(typeof(CollapsiblePanel)));
        }
    }
}
