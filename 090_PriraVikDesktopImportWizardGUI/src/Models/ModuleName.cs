/*
 * Holds the module name constant that serves as both the Prism module name and the display name.
 */
using System.Windows.Controls;

using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    public class ModuleName
    {
        public const string Name = "Import Wizard GUI"; // this must be unique!!!
    }

}
