namespace PriraVik.Desktop.Link.CSharpActions
{
    /// <summary>
    /// The shared assembly service the module registers and creates at load (AssemblyService).
    /// </summary>
    public interface IAssemblyService
    {
    }
}
