/*
 * Module display name, shared by the security menu entry and the popup view models.
 */
namespace PriraVik.Label.PaperLabelDesigner.Models
{
    public static class ModuleNamez
    {
        public static string Name
        {
            get
            {
                return "Pick Ticket Designer";
            }
        }
    }
}
