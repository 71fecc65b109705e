// Stand-in for the MaterialDesignThemes WPF toolkit (not served): the members 046's XAML names.
// Icons are blank placeholders; the attached properties hold their values for a style to read.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>The icon names the markup uses.</summary>
    public enum PackIconKind
    {
        AlphabeticalVariant,
        FileCode,
        Folder,
        PollBox,
        SchemaOutline
    }

    /// <summary>An icon of the given kind (drawn blank here).</summary>
    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register("Kind", typeof(PackIconKind), typeof(PackIcon), new PropertyMetadata(default(PackIconKind)));

        public PackIconKind Kind
        {
            get { return (PackIconKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }
    }

    /// <summary>{PackIcon Kind=...}: a new PackIcon of that kind.</summary>
    [MarkupExtensionReturnType(typeof(PackIcon))]
    public class PackIconExtension : MarkupExtension
    {
        public PackIconKind Kind { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new PackIcon() { Kind = Kind };
        }
    }

    public static class TextFieldAssist
    {
        public static readonly DependencyProperty HasClearButtonProperty =
            DependencyProperty.RegisterAttached("HasClearButton", typeof(bool), typeof(TextFieldAssist), new PropertyMetadata(false));
        public static readonly DependencyProperty HasLeadingIconProperty =
            DependencyProperty.RegisterAttached("HasLeadingIcon", typeof(bool), typeof(TextFieldAssist), new PropertyMetadata(false));
        public static readonly DependencyProperty LeadingIconProperty =
            DependencyProperty.RegisterAttached("LeadingIcon", typeof(PackIconKind), typeof(TextFieldAssist), new PropertyMetadata(default(PackIconKind)));

        public static bool GetHasClearButton(DependencyObject element) { return (bool)element.GetValue(HasClearButtonProperty); }
        public static void SetHasClearButton(DependencyObject element, bool value) { element.SetValue(HasClearButtonProperty, value); }
        public static bool GetHasLeadingIcon(DependencyObject element) { return (bool)element.GetValue(HasLeadingIconProperty); }
        public static void SetHasLeadingIcon(DependencyObject element, bool value) { element.SetValue(HasLeadingIconProperty, value); }
        public static PackIconKind GetLeadingIcon(DependencyObject element) { return (PackIconKind)element.GetValue(LeadingIconProperty); }
        public static void SetLeadingIcon(DependencyObject element, PackIconKind value) { element.SetValue(LeadingIconProperty, value); }
    }

    public static class HintAssist
    {
        public static readonly DependencyProperty HintProperty =
            DependencyProperty.RegisterAttached("Hint", typeof(object), typeof(HintAssist), new PropertyMetadata(null));

        public static object GetHint(DependencyObject element) { return element.GetValue(HintProperty); }
        public static void SetHint(DependencyObject element, object value) { element.SetValue(HintProperty, value); }
    }
}
