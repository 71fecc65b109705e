/*
 * Fixed profile name suffix ending in the .lbl extension; the getter returns the same string on
 * every read.
 */
namespace PriraVik.Label.PaperLabelDesigner.Models
{
    public static class ProfileName
    {
        public static string ProfileNameEnding
        {
            get
            {
                return "_PTLProfile.lbl";
            }
        }
    }
}
