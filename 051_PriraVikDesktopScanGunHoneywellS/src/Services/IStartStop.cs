/*
 * Declares an SF61 reader contract with scan text, Start and Stop, plus a started flag.
 */
using System;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Services
{
    public interface IReadSF61 {
        String ScanData { get; set; }
        void Start();
        void Stop();


    }
    public interface IStartStop
    {
        bool IsStarted { get; set; }
    }
}
