/*
 * Declares one operation that returns an ImportMappingModel for an integer id and a basic flag.
 */
using PriraVik.Desktop.ImportWizard.GUI.Models;

namespace PriraVik.Desktop.ImportWizard.GUI.Services
{
    public interface ILoadImportMappingService
    {
        ImportMappingModel LoadImportMapping(int id, bool basic);
    }
}
