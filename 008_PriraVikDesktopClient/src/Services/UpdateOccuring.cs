using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Client.Services
{
    /// <summary>
    /// Set while the shell downloads and installs updates; the shell refuses to exit meanwhile.
    /// </summary>
    public class UpdateOccuring : IUpdateOccuring
    {
        public bool Updating { get; set; }
    }
}
