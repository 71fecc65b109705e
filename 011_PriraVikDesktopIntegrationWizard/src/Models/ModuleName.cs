/*
 * Holds the display name of this pickups module as a constant.
 */
namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models
{
    public class ModuleName
    {
        public const string Name = "Pickups Link Interactions";
    }
}
