/*
 * Holds the toolbox install type, readable and settable.
 */
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IToolboxInstallTypeSettings
    {
        ToolboxInstallType InstallType { get; set; }
    }
}
