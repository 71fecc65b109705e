/*
 * Holds four independent boolean flags with public accessors and no further logic.
 */
namespace PELVAVIO.NewInstall.GUI.Models
{
    public class FeaturesSelected
    {
        public bool Rating { get; set; }
        public bool Locator { get; set; }
        public bool Tracking { get; set; }
        public bool AddressChecker { get; set; }
    }
}
