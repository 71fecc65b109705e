/*
 * Maps a label item to the key of a printing DataTemplate by checking its runtime type, then looks
 * that key up from the container's resources. TemplateName does the type test, and SelectTemplate,
 * which WPF calls for each item, uses the key it returns. SelectTemplate falls back to the base
 * selector's result when the key is empty, when the container is neither a ContentPresenter nor a
 * StackPanel, or when the lookup throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner.Printing
{
    public class LabelItemTemplateSelector : DataTemplateSelector
    {



        /// <summary>
        /// Returns the Template name for the item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public string TemplateName(object item)
        {
            // A null item gets the blank template key, so an empty slot still resolves to a
            // template instead of reaching the fallback.
            if (item == null)
                return "blankItemPrintingTemplate";

            if (item is BaseLabelItem)
            {

                // Checks run in this order and the first match wins, so a subclass of a listed
                // type gets the template of the earliest listed base type.
                if (item is CheckItem)
                {
                    return "checkItemPrintingTemplate";
                }
                else if (item is TextItem)
                {
                    return "textItemPrintingTemplate";
                }
                else if (item is ImageItem)
                {
                    return "imageItemPrintingTemplate";
                }
                else if (item is LineItem)
                {
                    return "lineItemPrintingTemplate";
                }
                else if (item is OvalItem)
                {
                    return "ovalItemPrintingTemplate";
                }
                else if (item is PriraVik.Label.PaperLabel.Rectangle)
                {
                    return "rectangleItemPrintingTemplate";
                }
                else if (item is RichTextItem)
                {
                    return "richTextItemPrintingTemplate";
                }
                else if (item is PriraVik.Label.PaperLabel.Barcode)
                {
                    return "barcodeItemPrintingTemplate";
                }
                else if (item is PriraVikLabel)
                {
                    return "priravikLabelItemPrintingTemplate";
                }
                else if (item is PriraVik.Label.PaperLabel.Table)
                {
                    return "tableItemPrintingTemplate";
                }
                else if (item is PriraVik.Label.PaperLabel.Stacked)
                {
                    return "stackedItemPrintingTemplate";
                }
            }
            // An empty string means no template: either the item is not a BaseLabelItem, or it is
            // one of a type not listed above.
            return "";

        }
        /// <summary>
        /// Overridden methods which selects the template
        /// </summary>
        /// <param name="item">the item to create the template for</param>
        /// <param name="container">the container containg the template</param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                string tn = TemplateName(item);

                if (tn != "")
                {
                    if (container is ContentPresenter)
                    {
                        // FindResource searches up the element tree and then the application
                        // resources, and throws if the key is missing; the catch below turns that
                        // into the base fallback. The `as` cast yields null if the resource is not
                        // a DataTemplate.
                        return ((ContentPresenter)container).FindResource(tn) as DataTemplate;
                    }
                    else if (container is StackPanel)
                    {
                        return ((StackPanel)container).FindResource(tn) as DataTemplate;
                    }
                }
            }
            catch (Exception)
            { }
            // Reached on an empty key, on any other container type, or after a swallowed
            // exception.
            return base.SelectTemplate(item, container);

        }
    }
}
