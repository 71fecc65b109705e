/*
 * Launches an external process from a given ProcessStartInfo, behind the IProcessHelper interface.
 */
using System.Diagnostics;

namespace PriraVik.Desktop.Rating.Utilities {
    public class ProcessHelper : IProcessHelper {
        public void Start(ProcessStartInfo info) {
            // The Process returned here is discarded, so callers get no handle to it.
            Process.Start(info);
        }

        public void Start(Process process, ProcessStartInfo info) {
        }
    }
}
