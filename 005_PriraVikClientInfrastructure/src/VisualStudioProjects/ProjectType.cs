/*
 * Kind of project: Module (0) or Integration (1). Managed and Library are aliases of 0, and
 * Unmanaged is an alias of 1.
 */
namespace PriraVik.Client.Infrastructure.VisualStudioProjects
{
    public enum ProjectType
    {
        /// <summary>
        /// A switch cannot have cases for both Module and Library, or Integration and Unmanaged,
        /// because they share a value.
        /// </summary>
        Module = 0,
        Integration = 1,
        // Further names the modules use.
        Managed = Module,
        Library = Module,
        Unmanaged = Integration,
    }
}
