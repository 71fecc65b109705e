namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Reports whether PELVAVIO is installed.
    /// </summary>
    public interface ITNTInstalled
    {
        bool PELVAVIOInstalled { get; }
    }
}
