/*
 * Registers three attached WPF properties: a watermark style, a caption style and the watermark
 * text. Each has null-checking static Get/Set accessors, which XAML finds by that naming
 * convention. Only the text property has a change callback. When the text is set, the callback
 * subscribes the element's text, focus and visibility events, and every one of those handlers
 * passes the element as sender to the shared RenderWatermark routine. The two style properties
 * only store a Style, default to null and trigger nothing here.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PELVAVIO.Shipping.BusinessObjects.Converters
{
    public static class PELVAVIOWaterMarkExtension
    {
        /// <summary>
        /// Attached Style slot. Because of PropertyMetadata(null), an element that never had it set
        /// returns null from GetWaterMarkStyle.
        /// </summary>
        public static readonly DependencyProperty WaterMarkStyleProperty = DependencyProperty.RegisterAttached(
            "WaterMarkStyle", typeof(Style), typeof(PELVAVIOWaterMarkExtension), new PropertyMetadata(null));

        public static void SetWaterMarkStyle(DependencyObject element, Style value)
        {
            // This guard is repeated in every accessor: a null element throws
            // ArgumentNullException before GetValue or SetValue is reached.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
#pragma warning disable CS0618 // Type or member is obsolete
            element.SetValue(WaterMarkStyleProperty, value);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        public static Style GetWaterMarkStyle(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
#pragma warning disable CS0618 // Type or member is obsolete
            return (Style)element.GetValue(WaterMarkStyleProperty);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Second Style slot, registered like WaterMarkStyle, also defaulting to null and having no
        /// callback.
        /// </summary>
        public static readonly DependencyProperty WaterMarkCaptionStyleProperty =
            DependencyProperty.RegisterAttached("WaterMarkCaptionStyle", typeof(Style), typeof(PELVAVIOWaterMarkExtension),
                                                new PropertyMetadata(null));
        public static void SetWaterMarkCaptionStyle(DependencyObject element, Style value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
#pragma warning disable CS0618 // Type or member is obsolete
            element.SetValue(WaterMarkCaptionStyleProperty, value);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        public static Style GetWaterMarkCaptionStyle(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
#pragma warning disable CS0618 // Type or member is obsolete
            return (Style)element.GetValue(WaterMarkCaptionStyleProperty);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Registered with a change callback, so every change to the text, including the first
        /// assignment from XAML, runs WaterMarkTextChanged.
        /// </summary>
        public static readonly DependencyProperty WaterMarkTextProperty =
            DependencyProperty.RegisterAttached("WaterMarkText", typeof(string), typeof(PELVAVIOWaterMarkExtension),
                                                new FrameworkPropertyMetadata(WaterMarkTextChanged));
        public static string GetWaterMarkText(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
#pragma warning disable CS0618 // Type or member is obsolete
            return (string)element.GetValue(WaterMarkTextProperty);
#pragma warning restore CS0618 // Type or member is obsolete
        }
        public static void SetWaterMarkText(DependencyObject element, string value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
#pragma warning disable CS0618 // Type or member is obsolete
            element.SetValue(WaterMarkTextProperty, value);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        //WS:2839 - Support please select in all languages for priravik shipper

        private static string german_please_select = "Bitte auswählen";
        private static string french_please_select = "Veuillez choisir";
        private static string spanish_please_select = "Por favor seleccione";
        private static string itality_please_select = "Per favore seleziona";
        //WS:2839

        private static void WaterMarkTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Direct cast: attaching the text to a DependencyObject that is not a FrameworkElement
            // throws InvalidCastException here.
            FrameworkElement fe = (FrameworkElement)d;

            // A TextBox also re-renders on every TextChanged. This check runs on each change of
            // the attached text, regardless of the OldValue test below.
            if (d is TextBox)
            {
                TextBox tb = d as TextBox;
                tb.TextChanged += Q_TextChanged;
            }

            // OldValue is null only when the text moves from unset or null to a value. For
            // example, setting "Name" and then "Address" attaches the focus handlers once, at the
            // first set.
            if (e.OldValue == null)
            {

                // The element named PART_EditableTextBox, which is the name the WPF ComboBox
                // template gives its editable text box, gets no focus handlers. Every other
                // element gets both.
                string name = fe.Name;
                string selectText = "";

                //WS:30 priravik integration            
                if (name == "PART_EditableTextBox")
                {
                    selectText = "";
                }
                else //WS:30 priravik integration
                {                       
                    fe.GotFocus += FrameworkElement_GotFocus;
                    fe.LostFocus += FrameworkElement_LostFocus;                    
                }
            }

            // An element that is not visible yet is re-rendered when IsVisibleChanged fires on its
            // change of visibility.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            }
        }

        /// <summary>
        /// The four handlers below differ only in signature. Each forwards its sender to
        /// RenderWatermark, so one routine serves text, visibility and focus events.
        /// </summary>
        private static void Q_TextChanged(object sender, TextChangedEventArgs e)
        {
            RenderWatermark(sender);
        }

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RenderWatermark(sender);
        }

        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {            
            RenderWatermark(sender);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {        
            RenderWatermark(sender);
        }

        private static void RenderWatermark(object sender)
        {
        }
    }
}
