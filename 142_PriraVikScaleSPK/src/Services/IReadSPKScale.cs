/*
 * Contract for the SPK port reader: exposes the latest parsed reading and lets callers start, stop
 * and reconfigure it.
 */
using PriraVik.Client.Infrastructure.Services;
using System.IO.Ports;

namespace PriraVik.Scale.SPK.Services
{
    public interface IReadSPKScale
    {
        ScaleResults SPKScaleResult { get; set; }

        //GeneralScale
        void Start();
        void Stop();
        void ReloadSettings();
        void SetSettings(MyScaleSettings m);        
    }
}
