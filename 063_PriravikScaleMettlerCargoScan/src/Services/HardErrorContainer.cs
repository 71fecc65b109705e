using PriraVik.Client.Infrastructure.Services;
using System;

namespace Priravik.Scale.Mettler.CargoScan.Services
{
    /// <summary>
    /// One shared instance (see the bootstrapper), so the pause after a hard communication error
    /// outlives the scale instance that recorded it.
    /// </summary>
    public class HardErrorContainer : IHardErrorContainer
    {
        public DateTime? LastErrorTime { get; set; }
        public ScaleResults HardErrorScaleResult { get; set; }
    }
}
