using System;
using System.Runtime.InteropServices;

namespace PriraVik.Label.PaperLabelPrinter
{
    /// <summary>
    /// The COM interface of SaveData, declaring the members that
    /// class holds. Keep the Guid and member order stable once registered.
    /// </summary>
    [Guid("EE2791CF-84FD-472B-A428-00413D9752AC")]
    public interface _SaveData
    {
        Boolean IsEnabled { get; set; }
        String Path { get; set; }
    }
}
