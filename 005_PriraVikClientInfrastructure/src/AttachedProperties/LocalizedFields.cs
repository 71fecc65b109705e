using System.Windows;

namespace PriraVik.Client.Infrastructure.AttachedProperties
{
    /// <summary>
    /// The localized field ID a screen gives a control in XAML, by which the shell finds the
    /// control for the automation link (Shell.FindVisualControlByLocalizedID).
    /// </summary>
    public static class LocalizedFields
    {
        public static readonly DependencyProperty LocalizedFieldIDProperty =
            DependencyProperty.RegisterAttached("LocalizedFieldID", typeof(string), typeof(LocalizedFields), new PropertyMetadata(null));

        public static string GetLocalizedFieldID(UIElement element)
        {
            return (string)element.GetValue(LocalizedFieldIDProperty);
        }

        public static void SetLocalizedFieldID(UIElement element, string value)
        {
            element.SetValue(LocalizedFieldIDProperty, value);
        }
    }
}
