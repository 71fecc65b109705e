/*
 * Holds the module's display name for Prism and log naming.
 */
using System;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Models
{
    public class ModuleName
    {
        public const String Name = "Honeywell SF61 Scan Gun";
    }
}
