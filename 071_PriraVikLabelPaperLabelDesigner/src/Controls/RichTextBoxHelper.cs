/*
 * Extension methods that switch the selected text of a RichTextBox between normal baseline and
 * superscript or subscript.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    public static class RichTextBoxHelper
    {
        public static void ToggleSelectionSuperscript(this RichTextBox richTextBox)
        {
            var superscriptValue = richTextBox.Selection.GetPropertyValue(Inline.BaselineAlignmentProperty);
            // A selection that is all superscript returns to Baseline; any other, including a
            // mixed one for which GetPropertyValue gives no single BaselineAlignment, becomes
            // superscript.
            BaselineAlignment valueToSet = superscriptValue is BaselineAlignment && (BaselineAlignment)superscriptValue == BaselineAlignment.Superscript ? BaselineAlignment.Baseline : BaselineAlignment.Superscript;

            richTextBox.Selection.ApplyPropertyValue(Inline.BaselineAlignmentProperty, valueToSet);
        }

        public static void ToggleSelectionSubscript(this RichTextBox richTextBox)
        {
            var subscriptValue = richTextBox.Selection.GetPropertyValue(Inline.BaselineAlignmentProperty);
            // Same toggle for subscript: an all-subscript selection returns to Baseline, anything
            // else becomes subscript.
            BaselineAlignment valueToSet = subscriptValue is BaselineAlignment && (BaselineAlignment)subscriptValue == BaselineAlignment.Subscript ? BaselineAlignment.Baseline : BaselineAlignment.Subscript;

            richTextBox.Selection.ApplyPropertyValue(Inline.BaselineAlignmentProperty, valueToSet);
        }
    }
}
