using System;
using System.Runtime.InteropServices;

namespace PriraVik.Label.PaperLabelPrinter
{
    /// <summary>
    /// The COM interface of IntegrationField, declaring the
    /// members that class holds. Keep the Guid and member order stable once registered.
    /// </summary>
    [Guid("09269159-E42D-416E-886F-1E3D4741B267")]
    public interface _IntegrationField
    {
        int FieldNumber { get; set; }
        string Value { get; set; }
    }
}
