/*
 * Contract for a pair of settable file-name strings: batch and default.
 */
using System;

namespace PriraVik.Desktop.ImportExport.XMLFile.Containers
{
    public interface ISubBatchContainer
    {
        String BatchFileName { get; set; }
        String DefaultFileName { get; set; }
    }
}
