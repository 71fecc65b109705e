// Test stand-in (see PresentationFramework.csproj): WPF's file open dialog, which the Link engine's
// data loading (049, ExposedIntegrationWizardDatabase.LoadData) names in the branch that asks the
// user for the batch file. The tests always name the file, so no dialog is shown; with no user to
// choose, ShowDialog reports that nothing was chosen. The save dialog likewise: the export runner
// (127, ExportServiceRunner) names it in the branch that asks for the file when none is given, and
// Mono compiles no method that names a missing type, so without it no export runs.
namespace Microsoft.Win32
{
    public abstract class CommonDialog
    {
        public bool? ShowDialog()
        {
            return false;
        }
    }

    public abstract class FileDialog : CommonDialog
    {
        public string Title { get; set; }
        public string FileName { get; set; }
        public string Filter { get; set; }
    }

    public class OpenFileDialog : FileDialog
    {
        public bool Multiselect { get; set; }
    }

    public class SaveFileDialog : FileDialog
    {
    }
}
