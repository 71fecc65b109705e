/*
 * Picks the designer DataTemplate for a label item. TemplateName maps the item's runtime type to a
 * resource key, and SelectTemplate looks that key up from the container, falling back to the base
 * selector.
 */
using PriraVik.Label.PaperLabel;
using System;
using System.Windows;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    public class LabelItemTemplateSelector : DataTemplateSelector {
        public string TemplateName(object item) {
            // A null item gets its own blank template instead of the fallback.
            if (item == null)
                return "blankItemDesignerTemplate";
            if (item is BaseLabelItem) {
                // Types are tested in this order and the first match wins, so if one listed type
                // derives from another, the derived type must be tested first.
                if (item is CheckItem)
                    return "checkItemDesignerTemplate";
                else if (item is TextItem)
                    return "textItemDesignerTemplate";
                else if (item is ImageItem)
                    return "imageItemDesignerTemplate";
                else if (item is LineItem)
                    return "lineItemDesignerTemplate";
                else if (item is OvalItem)
                    return "ovalItemDesignerTemplate";
                else if (item is Rectangle)
                    return "rectangleItemDesignerTemplate";
                else if (item is RichTextItem)
                    return "richTextItemDesignerTemplate";
                else if (item is Barcode)
                    return "barcodeItemDesignerTemplate";
                else if (item is PriraVikLabel)
                    return "priravikLabelItemDesignerTemplate";
                else if (item is Table)
                    return "tableItemDesignerTemplate";
                else if (item is Stacked)
                    return "stackedItemDesignerTemplate";
            }
            // An empty key means no known template, and SelectTemplate then skips the lookup.
            return "";
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            try {
                var txt = TemplateName(item);
                if (txt != "") {
                    var cp = container as ContentPresenter;
                    // FindResource searches up the element tree and throws when the key is
                    // missing. A resource that is not a DataTemplate becomes null through the as
                    // cast.
                    if (cp != null) return cp.FindResource(txt) as DataTemplate;
                    var sp = container as StackPanel;
                    if (sp != null) return sp.FindResource(txt) as DataTemplate;
                }
            }
            catch (System.Exception) {
            }
            // Reached when the key is empty, when the container is neither a ContentPresenter nor
            // a StackPanel, or when the lookup threw.
            return base.SelectTemplate(item, container);
        }
    }
}
