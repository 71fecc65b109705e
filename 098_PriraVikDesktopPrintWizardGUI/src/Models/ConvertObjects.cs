// Missing from the first commit; written from its callers (EditMappingPopupViewModel,
// BarcodePopupViewModel): the screens edit fonts as the shared font picker's
// PriraVik.BusinessObjects.Fontz, and the print template stores PriraVik.DataHelper.Printing.Fontz.
using System.Windows;

namespace PriraVik.Desktop.PrintWizard.GUI.Models
{
    public static class ConvertObjects
    {
        /// <summary>Null gives null; decorations are carried by their location.</summary>
        public static PriraVik.DataHelper.Printing.Fontz ConvertFont(PriraVik.BusinessObjects.Fontz f)
        {
            if (f == null)
                return null;
            PriraVik.DataHelper.Printing.Fontz result = new PriraVik.DataHelper.Printing.Fontz()
            {
                familyName = f.familyName, weight = f.weight, style = f.style, strecth = f.strecth, size = f.size, Color = f.Color
            };
            if (f.decorations != null)
            {
                foreach (TextDecoration d in f.decorations)
                {
                    if (d.Location == TextDecorationLocation.Underline) result.Decorations.Underline = true;
                    if (d.Location == TextDecorationLocation.Strikethrough) result.Decorations.Strikethrough = true;
                    if (d.Location == TextDecorationLocation.OverLine) result.Decorations.Overline = true;
                    if (d.Location == TextDecorationLocation.Baseline) result.Decorations.Baseline = true;
                }
            }
            return result;
        }

        public static PriraVik.BusinessObjects.Fontz ConvertFont(PriraVik.DataHelper.Printing.Fontz f)
        {
            if (f == null)
                return null;
            PriraVik.BusinessObjects.Fontz result = new PriraVik.BusinessObjects.Fontz()
            {
                familyName = f.familyName, weight = f.weight, style = f.style, strecth = f.strecth, size = f.size, Color = f.Color
            };
            if (f.Decorations != null)
                result.decorations = f.Decorations.FormattedDecorations;
            return result;
        }
    }
}
