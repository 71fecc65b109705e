/*
 * Contract exposing a settable list of batch default fields and a read-only batch GUID.
 */
using System.Collections.Generic;

namespace PriraVik.Integration.Business.Services
{
    public interface IBatchDefaults
    {
        List<BatchDefaultField> Fields { get; set; }
        string BatchGUID { get; }
    }
}
