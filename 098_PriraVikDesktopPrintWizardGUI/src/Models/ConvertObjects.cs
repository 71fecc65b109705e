// Converts fonts both ways for EditMappingPopupViewModel and BarcodePopupViewModel: the screens
// edit fonts as the shared font picker's PriraVik.BusinessObjects.Fontz, and the print template
// stores PriraVik.DataHelper.Printing.Fontz.
using System.Windows;

namespace PriraVik.Desktop.PrintWizard.GUI.Models
{
    public static class ConvertObjects
    {
        /// <summary>Null gives null; the decoration flags are copied.</summary>
        public static PriraVik.DataHelper.Printing.Fontz ConvertFont(PriraVik.BusinessObjects.Fontz f)
        {
            if (f == null)
                return null;
            PriraVik.DataHelper.Printing.Fontz result = new PriraVik.DataHelper.Printing.Fontz()
            {
                familyName = f.familyName, weight = f.weight, style = f.style, strecth = f.strecth, size = f.size, Color = f.Color
            };
            if (f.decorations != null)
                result.Decorations = f.decorations.Clone();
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
                result.decorations = new PriraVik.BusinessObjects.TextDecorations
                {
                    Underline = f.Decorations.Underline, Strikethrough = f.Decorations.Strikethrough, Overline = f.Decorations.Overline, Baseline = f.Decorations.Baseline
                };
            return result;
        }
    }
}
