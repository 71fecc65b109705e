using System;

namespace PriraVik.Label.PaperLabel
{
    public class NameSpaceName
    {
        public const string Name = "PriraVik.Label.PaperLabel.";
        public const string DesignerName = "PriraVik.Label.PaperLabelDesigner.";
        
        
        /// <summary>
        /// Strips the namespace prefixes, e.g. PriraVik.Label.PaperLabel.OvalItem becomes "OvalItem".
        /// Readers match on this, so renaming a class changes its XML element name.
        /// </summary>
        public static string CleanName(Type t)
        { //Gets called by Reader and Writer alot.
            return t.ToString().Replace(DesignerName, "").Replace(Name, "");
        }
    }
}
