/*
 * Stores when a hard communication error happened and the result to return meanwhile.
 */
using PriraVik.Client.Infrastructure.Services;
using System;

namespace Priravik.Scale.Mettler.CargoScan.Services
{
    public interface IHardErrorContainer
    {
        DateTime? LastErrorTime { get; set; }
        ScaleResults HardErrorScaleResult { get; set; }
    }
}
